using UnityEngine; 
using CnControls;

/// <summary>
/// Draggable 3D knob held within radius of its start point; GetPosition reports the offset scaled
/// so the rim reads as length 1.
/// </summary>
public class joystick : MonoBehaviour 
{ 

	void Start () 
	{
		 // The start position is the rest point: drags are clamped around it and release returns
		 // to it.
		 oldPosition = transform.position; 
		 _camera = cameraObject.GetComponent<Camera>();
	}

	void Update()
	{
		if(joystickEnabled){
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) { 
				for(int i=0;i<Input.touchCount;i++){
					ray = _camera.ScreenPointToRay( Input.GetTouch(i).position );// let's get an initial place to touch the dragged object
					if (Input.GetTouch(i).phase == TouchPhase.Began){
						if (Physics.Raycast(ray, out hit)){			//ray intersects a 3D collider
		                    if (hit.collider != null && hit.collider.transform == transform ){					// if object is clicked and is the same object the script is attached to
								// Only this finger drives drag and release, so other touches on
								// screen are ignored.
								fingerId = Input.GetTouch(i).fingerId;
		                		OnMouseDownEvent(Input.GetTouch(i).position);								// call the event for being clicked
							}
		                    
						}
					}
					if (Input.GetTouch(i).phase == TouchPhase.Moved){
						if(Input.GetTouch(i).fingerId == fingerId)
		                	OnMouseDragEvent(Input.GetTouch(i).position);
					}
					if (Input.GetTouch(i).phase == TouchPhase.Ended){
						if(Input.GetTouch(i).fingerId == fingerId){
							OnMouseUpEvent(Input.GetTouch(i).position);
							// Stop tracking so other touches are not read as drags until the knob
							// is pressed again.
							fingerId = -1;
						}
					}
				}
			}else{
				ray = _camera.ScreenPointToRay( Input.mousePosition );	// let's get an initial place to touch the dragged object
				if (Input.GetMouseButtonDown(0)){
					OnMouseDownEvent(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
				}
				if (Input.GetMouseButton (0)) {
					OnMouseDragEvent(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
				}
				if (Input.GetMouseButtonUp(0)) {
					
					OnMouseUpEvent(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
				}
			}
		}
			
	}	
	public Vector3 GetPosition(){
		// Radius must be nonzero. With radius 3, a knob moved 1.5 right gives (0.5, 0, 0).
		return (transform.position-oldPosition)/radius;
	}
    void OnMouseDownEvent(Vector2 touch) // called the moment when you click on the object
    {
		
        // Drag plane faces the camera at the knob's depth, so motion follows the screen.
        plane.SetNormalAndPosition(_camera.transform.forward, transform.position);
        var camRay = _camera.ScreenPointToRay(touch);	// raycast from click position
 
        float distance;
 
        plane.Raycast(camRay, out distance);
 
        // Keeps the grab point under the finger so the knob does not jump to the touch.
        v3Offset = transform.position - camRay.GetPoint(distance);  // set the distance and offset of place where camera rays and an plane intersects
     
    }
 
    void OnMouseDragEvent(Vector2 touch) // called while dragging the object
    {
      
        var camRay = _camera.ScreenPointToRay(touch);   // get the new camera ray
 
        float distance;
 
            plane.Raycast(camRay, out distance);            // set the distance to new camera ray
 
            var v3Pos = camRay.GetPoint(distance);          // get the new point where camera ray and plane intersects
            var v3NewPos = v3Pos + v3Offset;                // offset the distance
 
           
			
		var joyStickOffset = v3NewPos - oldPosition;
		// With radius 3, an offset of (4, 0, 0) is clamped to (3, 0, 0).
		transform.position = oldPosition+Vector3.ClampMagnitude(joyStickOffset, radius);
 
    }
    void OnMouseUpEvent(Vector2 touch) // called if you don't hold your button and stop dragging the object
    {
		// Snapping back makes GetPosition read zero.
		transform.position = oldPosition;
    }
		
	Vector3 oldPosition;
	public GameObject cameraObject;
	Camera _camera;
	float dist;
	Vector3 v3Offset;
	Plane plane;
	float distanceOffset; 
	Ray ray;
	RaycastHit hit;
	public float radius = 3.0f;
	int fingerId=-1;
	public bool joystickEnabled=true;
}
