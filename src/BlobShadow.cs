/*
 * Keeps a projector shadow pointing straight down and turned with its parent's yaw. It is sized
 * from editSize at Start, and every frame in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BlobShadow : MonoBehaviour {

	[SerializeField]
	private Vector2 editSize;

	private Vector2 _size;
	public Vector2 size {
		set {
			_size = value;
			 
			Projector projector = GetComponent<Projector>();
			projector.orthographicSize = _size.y * transform.lossyScale.z;
			// e.g. size (2,4) at unit scale: orthographicSize 4, aspectRatio 2/4 = 0.5.
			projector.aspectRatio = _size.x * transform.lossyScale.x / projector.orthographicSize;
		}
	}

	// Use this for initialization
	void Start () {
		size = editSize;
	}
	
	// Update is called once per frame
	void Update () {
		transform.rotation = Quaternion.Euler(90.0f, transform.parent.rotation.eulerAngles.y, 0.0f);
		if(!Application.isPlaying){
			size = editSize;
		}
	}
}
