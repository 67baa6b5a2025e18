using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using System.Linq;
		[System.Serializable]

public class touchTracker : MonoBehaviour {
    //Stores which events we trigger when a tap event has started or ended
    public static string[] event_names_start = new string[0];
    /// <summary>
    /// Parallel to event_names_start by index; both grow together only through onTouchStart.
    /// </summary>
    public static ICallable[] event_functions_start = new ICallable[0];
    public static string[] event_names_end = new string[0];
    public static ICallable[] event_functions_end = new ICallable[0];

    //Track active touches
    public static int touch_active = 0;

    //Which function we call everytick depending on whether there is a touch screen or mouse
    public static ICallable input_function;

    //Stores info of the last recorded touch. Part of touch screen mode.
    public static Touch last_recorded_touch;

    //Is there a swipe active?
    public static bool current_swipe = false;

    //Stores the x,y coords of the touch event so we can calculate gestures
    public static Array input_coords_start;
    public static Array input_coords_end;

    //stores the gesture direction so we know if we are tracking a down/up stroke or a left/right stroke
    public static int gesture_direction = 0;

    //Stores the coordinates of the current gesture
    public static Array current_gesture;
    

    //The id of the touch
    public static int touch_id = 0;
    //How close do we have to come to where we put our finger down for it to be considered a tap?
    public static float tap_threshold = 4;

    //Is a tap event active?
    public static bool emission_tap_active = false;
    /// <summary>
    /// Holds -1,-1 except during the frame a tap is emitted.
    /// </summary>
    public static Vector2 emission_tap_coords;

    //Is a gesture event active?
    public static bool emission_gesture_active = false;
    public static Vector3 emission_gesture_contents;

    /// <summary>
    /// -1 on x means no touch started this frame; Update resets it before polling input.
    /// </summary>
    public static Vector2 emission_tap_start_cords = new Vector2(-1,-1);

    //Distance in percent of the screen covered by the last swipe movement
    public static float distanceLastSwipe = 0;
    public static float durationLastSwipe = 0;

    public static float lastX = 0;
    public static float lastY = 0;

    public static float velocity = 0;


    //Wraps an input function so it can be stored as a callable
    public class ActionCallable : ICallable {
        private readonly System.Action action;

        public ActionCallable (System.Action action) {
            this.action = action;
        }

        public object Call (object[] args) {
            action();
            return null;
        }
    }
	
	public virtual void Awake () {
	

		reset_touches ();

		emission_tap_active = false;
		emission_tap_coords = new Vector2(-1,-1);
		emission_tap_start_cords = new Vector2(-1,-1);
		emission_gesture_active = false;
		emission_gesture_contents = new Vector3 (-1,-1,-1);

		//Figure out whether we are in the editor or on a device then assign the appropriate input function.
		if (Application.platform ==  RuntimePlatform.OSXEditor){
			// Only the macOS editor uses the mouse; every other platform, desktop included, reads
			// touches.
			input_function = new ActionCallable(calculate_mouse_input);
			tap_threshold = 5;
		}
		else {
			input_function = new ActionCallable(calculate_touch_input);
			tap_threshold = 20;
		}

	}
    /// <summary>
    /// Registration keys on the object's name, so objects sharing a name all fire and one object
    /// can register more than once.
    /// </summary>
    public static void onTouchStart(GameObject @object, ICallable f) {
         event_names_start = event_names_start.Concat(new[]{@object.name}).ToArray();
         event_functions_start = event_functions_start.Concat(new[]{f}).ToArray();

    }
    public static void onTouchStart(GameObject @object, System.Action f) {
         onTouchStart(@object, new ActionCallable(f));
    }
    public static void onTouchEnd(GameObject @object, ICallable f) {
         event_names_end = event_names_end.Concat(new[]{@object.name}).ToArray();
         event_functions_end = event_functions_end.Concat(new[]{f}).ToArray();

    }
    public static void touch_started () {
    		// Hits from 10000 units further on are ignored.
    		Ray ray = Camera.main.ScreenPointToRay (emission_tap_start_cords);
            RaycastHit hit = new RaycastHit();
            if(Physics.Raycast(ray, out hit, 10000f))
            {
            	int i = 0;
                // No break: every entry matching the hit name is called, each with the hit object
                // as its single argument.
                foreach(string ev in event_names_start){
                	if (ev == hit.collider.gameObject.name) {
                		ICallable f = event_functions_start[i];
                		f.Call(new object[]{hit.collider.gameObject});
                	}
                	i = i + 1;
                }
        	}

        // Seeds the swipe distance baseline with the start point.
        lastX = emission_tap_start_cords[0];
        lastY = emission_tap_start_cords[1];
    }
    public static void tap_ended () {
		// Raycasts at the tap end point, so the start and end objects may differ.
		Vector3 vec = new Vector3 (RuntimeServices.UnboxSingle(input_coords_end[0]), RuntimeServices.UnboxSingle(input_coords_end[1]), 0);
   	 	Ray ray = Camera.main.ScreenPointToRay(vec);
    	RaycastHit hit = new RaycastHit();
        if(Physics.Raycast(ray, out hit, 10000f))
        {
            int i = 0;
            foreach(string ev in event_names_end){
            	if (ev == hit.collider.gameObject.name) {
            		ICallable f = event_functions_end[i];
            		f.Call(new object[]{hit.collider.gameObject});
            	}
            	i = i + 1;
            }
        }
    }
	public virtual void Update () {
		bool duh = true;
		// Clears last frame's emissions first so every emission lasts exactly one frame for other
		// scripts to read.
		if (emission_tap_start_cords.x != -1) emission_tap_start_cords = new Vector2(-1,-1);
		if (emission_tap_active==duh) {
			emission_tap_active = false;
			emission_tap_coords = new Vector2 (-1,-1);
		}
		if (emission_gesture_active==duh) {
			emission_gesture_active = false;
			emission_gesture_contents = new Vector3 (-1,-1,-1);
		}
 		input_function.Call(new object[0]);
 		// Start listeners run after input is polled, in the same frame as the press.
 		if (emission_tap_start_cords[0] != -1) touch_started ();
 	}
 	public static void check_for_tap () {
 		var start_x = RuntimeServices.UnboxSingle(input_coords_start[0]);
 		var start_y = RuntimeServices.UnboxSingle(input_coords_start[1]);
 		var start_time = RuntimeServices.UnboxSingle(input_coords_start[2]);

 		var end_x = RuntimeServices.UnboxSingle(input_coords_end[0]);
 		var end_y = RuntimeServices.UnboxSingle(input_coords_end[1]);
 		var end_time = RuntimeServices.UnboxSingle(input_coords_end[2]);
 		var x_diff = start_x - end_x;
 		var y_diff = start_y - end_y;
 		if(x_diff < 0) x_diff = -x_diff;
 		if(y_diff < 0) y_diff *= -1;
 		// Both axes must stay within tap_threshold pixels; elapsed time is recorded but never
 		// checked.
 		if (x_diff <= tap_threshold && y_diff <= tap_threshold) {
 			tap_ended();
 			emit_tap_event(end_x,end_y);
 		}		
 	}
    public static void input_started (float x, float y) {
    	touch_active = 1;
    	// Layout is x, y, time in seconds since level load.
    	input_coords_start = (Array)new float[]{x,y,Time.timeSinceLevelLoad};
    	//Record the x,y coords of the touch;
    	store_cords(x,y);
    	// A new random id per touch; repeats are possible.
    	touch_id = Random.Range(0,999999);
    	//emit an event
		emit_tap_start_event (x,y);

    }

    public static void input_finished (float x, float y) {
    	input_coords_end = (Array)new float[]{x,y,Time.timeSinceLevelLoad};
    	store_cords(x,y);
    	//Is this a tap?
    	if(!current_swipe) check_for_tap();//Otherwise take this input as a swipe

   		// Resets even after a tap, which also emits a -1 movement event that overrides any gesture
   		// emitted this frame.
   		reset_touches();
    }

    public static void input_active (float x, float y) {
		//Record the x,y coords of the touch and work out the direction;
    	store_cords(x,y);
    	//Helps us calculate gestures
    	var start_x = RuntimeServices.UnboxSingle(input_coords_start[0]);
 		var start_y = RuntimeServices.UnboxSingle(input_coords_start[1]);

    	// Direction is locked once either axis moves past tap_threshold from the start; ties count
    	// as vertical.
    	var difference_x = start_x - x;
    	var difference_y = start_y - y;
    	//First establish whether we are dealing with a horizontal or vertical swipe
    	if (gesture_direction == 0) {
    		if (difference_x < 0)  difference_x = -difference_x;
    		if (difference_y < 0) difference_y = -difference_y;

    		if (difference_x > tap_threshold || difference_y > tap_threshold) {
    			if (difference_x > difference_y) gesture_direction = 2;//horizontal
    			else gesture_direction = 1; //vertical
    		}
    	}	
    	//If we are then we need to start calculating the exact distances.
    	else {
    		// After locking, distance is measured from the previous frame, not from the start.
    		var dif_x = lastX - x;
    		var dif_y = lastY - y;
    		//Differences are measured in percentage values
    		var cumulatedDifference = 0f;
    		//on the one hand if we are swiping vertically
    		if (gesture_direction == 1) cumulatedDifference = (100*Mathf.Abs(dif_y))/(Screen.height);
    		//on the other hand if we are swiping horizontally
    		else cumulatedDifference = 100*Mathf.Abs(dif_x)/(Screen.width);
    		//or the distance we have covered so far is more
    		if (cumulatedDifference > 0) distanceLastSwipe = cumulatedDifference;
    	}
    	//if we have been swiping track the gesture and emit an event with the gesture as part of its contents
    	if (gesture_direction > 0 ) track_gesture(x,y);
    	// Velocity is that per-frame percentage, not divided by time.
    	velocity = distanceLastSwipe;
    	lastX = x;
    	lastY = y;

    }

    public static void track_gesture (float x, float y) {
    	current_swipe = true;
    	emit_movement_event(x,y,gesture_direction);

    }

    public static void store_cords (float x, float y) {
    	// Stores each sample as a float pair; the list is rebuilt empty on every reset.
    	current_gesture.Push(new[]{x,y});
    }
    public static void reset_touches () {
    	touch_active = 0;
    	current_swipe = false;
    	// Int arrays here while live inputs store floats, so anything reading this before the next
    	// input_started gets boxed ints.
    	input_coords_start = (Array)new int[]{-1,-1,0};
    	input_coords_end = (Array)new int[]{-1,-1,0};
    	emit_movement_event(-1,-1,gesture_direction);
    	// Direction is emitted before being cleared so listeners see the axis of the gesture that
    	// ended.
    	gesture_direction = 0;
    	current_gesture = (Array)new object[0];
    
    }
    //For mouse operation
    public static void calculate_mouse_input () {
    	bool duh = true;
    	// A press is honoured only when no input is active; a release is checked every frame after
    	// that.
    	if (touch_active == 0 && Input.GetMouseButtonDown(0)==duh) {
    		input_started(Input.mousePosition[0],Input.mousePosition[1]);
    	}
    	else {
    		if (touch_active == 1) input_active(Input.mousePosition.x,Input.mousePosition.y);
    		if (Input.GetMouseButtonUp(0)==duh) input_finished(Input.mousePosition[0],Input.mousePosition[1]);
    	}
    }

    public static void calculate_touch_input () {
    	//Registers 2 finger touches and kills the touch.
    	int additions = 0;
		//Get count of how many touches we have.
		foreach(Touch tch in Input.touches){
			// Canceled touches are not counted, yet the last touch of any phase is kept as the
			// position used.
			if (tch.phase != TouchPhase.Canceled) additions ++;
			//continue to record touches as long as they aren't finishing up.
			last_recorded_touch = tch;
		}

		//If we have no touches or more than 1 touch, finish the gesture.

		if (additions != 1)  {
			//Only do this if we have active input.
			if (touch_active > 0) input_finished(last_recorded_touch.position.x,last_recorded_touch.position.y);
		}	
		else if (touch_active == 0) input_started (last_recorded_touch.position.x,last_recorded_touch.position.y);
		else if (touch_active == 1) input_active(last_recorded_touch.position.x,last_recorded_touch.position.y);

    }

 	public static void emit_tap_event (float x, float y) {
 		emission_tap_active = true;
 		emission_tap_coords = new Vector2 (x,y);
 	}

 	//Called while a swipe gesture is being recognised so that we can use this information elsewhere.
 	public static void emit_movement_event (float x ,float y, int direction) {
 		// Contents are x, y and direction: 1 vertical, 2 horizontal, 0 none.
 		emission_gesture_active = true;
 		emission_gesture_contents = new Vector3 (x,y,direction);
 	}
 	//Emits a touch start event without waiting for the touch to end completely.
 	public static void emit_tap_start_event (float x, float y) {
 		emission_tap_start_cords = new Vector2(x,y);
 	}

 	//Helper function to turn the difference between the touch start and the current gesture in screen space into a difference in 3d space.
 	public static Vector2 get_input_difference_at_depth (float depth) {
 		var start_x = RuntimeServices.UnboxSingle(input_coords_start[0]);
 		var start_y = RuntimeServices.UnboxSingle(input_coords_start[1]);

 		// Uses the last emitted position, which is -1,-1 once the touch has reset.
 		var diff_x = start_x - emission_gesture_contents.x;
 		var diff_y = start_y - emission_gesture_contents.y;

 		//We need to calculate everything as percentage of the screen. Better to gather
 		//all values together but just to make it more neatly understandable I'll turn them
 		//into percentages as they are produced.
 		var percent_y = (100*diff_y/Screen.height);
 		var percent_x = (100*diff_x/Screen.width);

 		//percentage values determine the movement across the orthographic camera so we transpose the percentage value into world distance and calc
 		//it from there.
 		var y_from_origin = percent_y * (depth*0.01f);
 		var x_from_origin = percent_x * (depth*0.01f);

 		return (new Vector2(x_from_origin,y_from_origin));
 		


 	}
	
	public virtual void Main (){
	}		}
