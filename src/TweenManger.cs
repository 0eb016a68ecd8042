/*
 * A CustomSingleton subclass that adds no members of its own.
 */
using UnityEngine;

public class TweenManger : CustomSingleton<TweenManger> {    
}
