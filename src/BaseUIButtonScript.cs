/*
 * Base for clickable UI elements: a pointer click runs the virtual OnClick, then onClickAction
 * with this object. Both are skipped when the component is not active and enabled, or when an
 * attached Button is not interactable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class BaseUIButtonScript : MonoBehaviour,  IPointerUpHandler, IPointerDownHandler, IPointerClickHandler {
	
	public Action<GameObject> onClickAction;
	
	protected virtual void OnClick(){

	}

	public virtual void OnPointerDown(PointerEventData eventData){

	}
	
	public virtual void OnPointerUp(PointerEventData eventData){

	}	
	
	public virtual void OnPointerClick(PointerEventData eventData){
		if(isActiveAndEnabled && (GetComponent<Button>() == null || GetComponent<Button>().interactable)){
			OnClick();
			if(onClickAction != null){
				onClickAction(gameObject);
			}
		}
	}

}
