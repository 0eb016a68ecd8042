/*
 * On each enable, picks a random material index and applies that material as sharedMaterial to the
 * listed renderers; a context-menu action sorts the materials by name.
 */
using System;
using UnityEngine;

// <summary>
//  Randomly sets a texture from an array of textures
// </summary>

public class RandomTexture : MonoBehaviour
{
  public Material[] materials;
  public Renderer[] meshes;

  /// <summary>
  /// Starts at -1, which the random range never returns, so the first enable always applies a
  /// material.
  /// </summary>
  private int _index = -1;

  internal int maxIndex
  {
    get
    {
      return materials.Length;
    }
  }

  internal int index
  {
    get
    {
      return _index;
    }
    set
    {
      if (_index != value)
      {
        _index = value;
        foreach (Renderer mesh in meshes)
        {
          mesh.sharedMaterial = materials[_index];
        }
      }
    }
  }

  [ContextMenu("Sort Textures")]
  public void SortTextures()
  {
    Array.Sort(materials,
              delegate (Material x, Material y)
              {
                return string.Compare(x.name, y.name);
              });
  }

  private void OnEnable()
  {
    index = UnityEngine.Random.Range(0, maxIndex);
  }
}
