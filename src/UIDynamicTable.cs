/*
 * Keeps a list of copies of a template object under this object, sized to number, both in the
 * editor and in play. refresh rebuilds the list when the template changes, adds or destroys copies
 * to match the count, and in play mode moves itself to the start of an enclosing ScrollRect. A
 * template that is already a child is kept as entry 0 rather than destroyed; any other template is
 * cloned.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[ExecuteInEditMode]
public class UIDynamicTable : MonoBehaviour
{
    private const string NAME_PREFIX = "element";

    public GameObject element;
    [SerializeField]
    private int _number = 1;

    public bool refreshOnAwake = false;
    private LayoutGroup layoutGroup;
    private bool isPrefab = false;

    [HideInInspector]
    public List<GameObject> elementsList = new List<GameObject>();
    private GameObject firstElement;

    public int number
    {
        get { return _number; }
        set
        {
            // Assigning the current count does nothing; any other value rebuilds at once.
            if (value != _number)
            {
                _number = value;
                refresh();
            }
        }
    }

    private void Awake()
    {
        if (refreshOnAwake) refresh();
    }

    public void refresh()
    {
        layoutGroup = layoutGroup != null ? layoutGroup : GetComponent<LayoutGroup>();

        if(element == null || number == 0){
            if(elementsList.Count > 0){
                // Starts at 1 when entry 0 is the child template itself, so that object is kept.
                for(int i = (isPrefab ? 0 : 1); i<elementsList.Count; i++){
                    DestroyImmediate(elementsList[i]);
                }
                elementsList = new List<GameObject>();
            }
            firstElement = null;
            return;
        }

        // A new template, or the first refresh, clears the old copies and names entry 0
        // "element00".
        if(firstElement != element){
            firstElement = element;

            for(int i = (isPrefab ? 0 : 1); i<elementsList.Count; i++){
                DestroyImmediate(elementsList[i]);
            }
            elementsList = new List<GameObject>();
            
            isPrefab = false;
            // A template parented elsewhere, such as a prefab asset, is cloned; one already under
            // this object is reused.
            if (element.transform.parent != transform)
            {
                isPrefab = true;
                GameObject newElement = Utils.AddChild(gameObject, element);
                newElement.name = "element00";
                elementsList.Add(newElement);
            } else {
                element.name = "element00";
                elementsList.Add(element);
            }
        }

        if(elementsList.Count < number){
            for(int i=elementsList.Count; i < number; i++){
                GameObject newElement = Utils.AddChild(gameObject, element);
                // Names run element01, element02 and so on, the index padded to two digits.
                newElement.name = NAME_PREFIX + i.ToString("00");
                elementsList.Add(newElement);
            }
        } else if(elementsList.Count > number) {           
            for(int i= number; i<elementsList.Count; i++){
                DestroyImmediate(elementsList[i]);
            }
            // Example: 5 entries with number 3 destroys indices 3 and 4, then drops them from the
            // list.
            elementsList.RemoveRange(number, elementsList.Count-number);
        }

        // Repositioning is skipped outside play mode.
        if (Application.isPlaying) moveAtBeginning();
    }

    private void moveAtBeginning()
    {
        if (GetComponentInParent<ScrollRect>() != null)
        {
            // Forces a layout pass so sizeDelta reflects the new children before positioning.
            Canvas.ForceUpdateCanvases();
            if (GetComponent<HorizontalLayoutGroup>() != null)
            {
                // Example: content 1000 wide in a 400-wide parent gets x = 300, half the overflow,
                // which lines up the left edges when both pivots are centred.
                Utils.setLocalPositionX((RectTransform)transform,(((RectTransform)transform).sizeDelta.x - ((RectTransform)transform.parent).sizeDelta.x)/2);
            }

            if (GetComponent<VerticalLayoutGroup>() != null)
            {
                // The vertical case mirrors this with the sign flipped, lining up the top edges.
                Utils.setLocalPositionY((RectTransform)transform, (-((RectTransform)transform).sizeDelta.y + ((RectTransform)transform.parent).sizeDelta.y)/2);
            }
        }
    }
}
