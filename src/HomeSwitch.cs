/*
 * Lets keyboard keys and string commands restyle a room scene and move this object sideways
 * between viewpoints. Update maps single keys to string options. The Change*Color methods match
 * those options against exact names and swap the main texture on every object carrying a given
 * tag; a string they don't recognise changes nothing. camOffsetFactor holds the viewpoint offset:
 * SetCamOffset writes it, SetSimulateCamOffset steps it among 0, 0.5 and 1, and LateUpdate eases
 * this object's x toward the matching position each frame. The Set* toggles treat "yes" as one
 * state and any other string as the other.
 */
using System.Globalization;
using UnityEngine;

public class HomeSwitch : MonoBehaviour {
	/// <summary>
	/// Optional; SendTouchXY skips the label update when this is left unassigned.
	/// </summary>
	public TextMesh touchCoord;
	public GameObject accamera1;
    public GameObject animcamera;
    public GameObject Camera2;
    public GameObject wall;
    public GameObject bed;
    public GameObject floor;
    public GameObject chair;
    public GameObject door;
    public GameObject right;
    public GameObject left;
    public Texture pic1texture;
    public Texture pic2texture;
    public Texture pic3texture;
    public Texture pic4texture;
    public Texture pic5texture;
    public Texture pic6texture;
    public Texture pic7texture;
    public Texture pic8texture;
    public Texture pic9texture;
    public Texture pic10texture;
    public Texture bluetexture;
    public Texture greytexture;
    public Texture redtexture;
    public Texture greentexture;
    public Texture bed1texture;
    public Texture bed2texture;
    public Texture bed3texture;
    public Texture woodtexture;
    public Texture check1texture;
    public Texture check2texture;
    public Texture chair1texture;
    public Texture chair2texture;
    public Texture door1texture;
    public Texture door2texture;
    /// <summary>
    /// Target for LateUpdate, rebuilt every frame; only its x ever differs from the current
    /// position.
    /// </summary>
    private Vector3 newPosition;
    // "looking to next home"
    public float scaleFactor = 4;
    // "looking to home at 45 degrees, pragmatically 0.5x to its right"
    private float camOffsetFactor = 0.5f;
    /// <summary>
    /// Fraction of the remaining gap covered per frame, meant to lie between 0 and 1: at 1 the
    /// object snaps to the target, and at 0 it never moves.
    /// </summary>
    public float camSpeed = 0.1f;
	
	// Update is called once per frame
	void Update () {
    // GetKeyDown is true only on the frame a key goes down, so holding a key applies its option
    // once. Keys pressed in the same frame all apply, in the order they are checked here.
    if (Input.GetKeyDown(KeyCode.B)) {
     	ChangeRightColor("Pic1");
    }
    if (Input.GetKeyDown(KeyCode.N)) {
     	ChangeRightColor("Pic2");
    }
    if (Input.GetKeyDown(KeyCode.M)) {
     	ChangeRightColor("Pic3");
    }
    if (Input.GetKeyDown(KeyCode.J)) {
     	ChangeRightColor("Pic4");
    }
    if (Input.GetKeyDown(KeyCode.K)) {
     	ChangeRightColor("Pic5");
    }
    if (Input.GetKeyDown(KeyCode.L)) {
     	ChangeLeftColor("Pic6");
    }
    if (Input.GetKeyDown(KeyCode.T)) {
     	ChangeLeftColor("Pic7");
    }
    if (Input.GetKeyDown(KeyCode.Y)) {
     	ChangeLeftColor("Pic8");
    }
    if (Input.GetKeyDown(KeyCode.U)) {
     	ChangeLeftColor("Pic9");
    }
    if (Input.GetKeyDown(KeyCode.I)) {
     	ChangeLeftColor("Pic10");
    }
	// P plays the animated camera and O stops it and restores Camera2; see SetAnimation.
	if (Input.GetKeyDown(KeyCode.P)) {
     	SetAnimation("yes");
    }
	if (Input.GetKeyDown(KeyCode.O)) {
     	SetAnimation("no");
    }
    if (Input.GetKeyDown(KeyCode.Q)) {
     	ChangeWallColor("Blue");
    }
    if (Input.GetKeyDown(KeyCode.W)) {
     	ChangeWallColor("Grey");
    }
    if (Input.GetKeyDown(KeyCode.E)) {
     	ChangeWallColor("Red");
    }
    if (Input.GetKeyDown(KeyCode.R)) {
     	ChangeWallColor("Green");
    }
    if (Input.GetKeyDown(KeyCode.A)) {
    	ChangeFloorColor("Wood");
    }
    if (Input.GetKeyDown(KeyCode.S)) {
    	ChangeFloorColor("Check1");
    }
    if (Input.GetKeyDown(KeyCode.D)) {
     	ChangeFloorColor("Check2");
    }
    if (Input.GetKeyDown(KeyCode.F)) {
     	ChangeBedColor("Bed1");
    }
    if (Input.GetKeyDown(KeyCode.G)) {
     	ChangeBedColor("Bed2");
    }
    if (Input.GetKeyDown(KeyCode.H)) {
     	ChangeBedColor("Bed3");
    }
    if (Input.GetKeyDown(KeyCode.Z)) {
     	ChangeChairColor("Chair1");
    }
    if (Input.GetKeyDown(KeyCode.X)) {
     	ChangeChairColor("Chair2");
    }
    if (Input.GetKeyDown(KeyCode.C)) {
     	ChangeDoorColor("Door1");
    }
    if (Input.GetKeyDown(KeyCode.V)) {
     	ChangeDoorColor("Door2");
    }
	}
	
	/// <summary>
	/// Runs after every Update in the frame, so the eased position already uses any offset changed
	/// earlier that frame. With scaleFactor 4, offsets 0, 0.5 and 1 give a target x of -2, 0 and 2.
	/// </summary>
	void LateUpdate() {
		// our next home is <scaleFactor>x to our right
		// we stand <not actually> in the middle of our present
		// home, hence the offset ...
		newPosition = new Vector3((camOffsetFactor-0.5f)*scaleFactor, transform.position.y, transform.position.z);
		// A fixed Lerp fraction covers camSpeed of the gap each frame. From x 0 toward 2 at 0.1, x
		// becomes 0.2, then 0.38, and keeps approaching 2 without landing on it exactly. The pace
		// therefore follows the frame rate.
		transform.position = Vector3.Lerp(transform.position, newPosition, camSpeed);
	}
	
	/// <summary>
	/// On a parse failure TryParse writes 0, so bad input sends the camera to the 0 stop rather
	/// than leaving it where it was. Parsing reads '.' as the decimal point whatever the device's culture.
	/// </summary>
	public void SetCamOffset(string offset) {
		float.TryParse(offset, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out camOffsetFactor);
	}
	
	/// <summary>
	/// Moves one stop per swipe: RIGHT goes from 1 to 0.5 to 0, and LEFT goes from 0 to 0.5 to 1.
	/// At an end stop, for an offset outside 0 to 1, or for any other string, nothing changes.
	/// </summary>
	public void SetSimulateCamOffset(string swipe) {
		// swipe right action
		if (swipe == "RIGHT") {
			// The 0.49 to 0.51 window matches the middle stop despite float rounding. The order of
			// the two tests matters: once this sets 0, the next test sees 0, which lies outside
			// 0.51 to 1, so one swipe moves only one stop.
			if (camOffsetFactor > 0.49f && camOffsetFactor < 0.51f) {
				SetCamOffset("0.0");
			}
			if (camOffsetFactor >= 0.51f && camOffsetFactor <= 1.0f) {
				SetCamOffset("0.5");
			}
		}
	
		// swipe left action
		if (swipe == "LEFT") {
			// Same guard as above: once 1.0 is set, the following range test fails, so the offset
			// doesn't fall straight back to 0.5.
			if (camOffsetFactor > 0.49f && camOffsetFactor < 0.51f) {
				SetCamOffset("1.0");
			}
			if (camOffsetFactor >= 0.0f && camOffsetFactor <= 0.49f) {
				SetCamOffset("0.5");
			}
		}
    }

    /// <summary>
    /// Tags are looked up on every call, and only active objects are found. Each object tagged
    /// CubeTag must carry a Rotate component.
    /// </summary>
    public void SetRotation(string opt) {
    	bool result;
		if (opt=="yes") {
			result = true;
		} else {
			result = false;
		}
		foreach(GameObject rotating in GameObject.FindGameObjectsWithTag("CubeTag")) {
			rotating.GetComponent<Rotate>().SetRotation(result);
		}
	}

	/// <summary>
	/// Here "yes" disables the Accel component and anything else enables it, the reverse sense of
	/// the other toggles.
	/// </summary>
	public void SetAccel(string opt) {
		if (opt=="yes") {
			accamera1.GetComponent<Accel>().enabled = false;
		} else {
			accamera1.GetComponent<Accel>().enabled = true;
		}
	}

	/// <summary>
	/// "yes" plays the animation component on animcamera and deactivates Camera2; any other value
	/// stops the animation and reactivates Camera2.
	/// </summary>
	public void SetAnimation(string opt) {
		bool result;
		if (opt=="yes") {
			result = false;
			animcamera.animation.enabled = true;
		} else {
			result = true;
			animcamera.animation.enabled = false;
		} 
		Camera2.active = result;
	}

	/// <summary>
	/// Only the renderers are switched, so AsterTag objects stay active and keep running their
	/// scripts while hidden.
	/// </summary>
	public void SetAster(string opt) {
		bool result;
		if (opt=="yes") {
			result = true;
		} else {
			result = false;
		}
		foreach(GameObject setting in GameObject.FindGameObjectsWithTag("AsterTag")) {
			setting.renderer.enabled = result;
		}
	}

	/// <summary>
	/// Same scheme as SetAster, applied to objects tagged SparkTag.
	/// </summary>
	public void SetSpark(string opt) {
		bool result;
		if (opt=="yes") {
			result = true;
		} else {
			result = false;
		}
		foreach(GameObject setting in GameObject.FindGameObjectsWithTag("SparkTag")) {
			setting.renderer.enabled = result;
		}
	}

    /// <summary>
    /// Names are matched exactly and case-sensitively. Reading renderer.material gives each object
    /// its own material instance, so the shared material asset keeps its texture.
    /// </summary>
    public void ChangeRightColor(string opt) {
    	if (opt=="Pic1") {
    		foreach(GameObject setting in GameObject.FindGameObjectsWithTag("RightTag")) {
				setting.renderer.material.mainTexture = pic1texture;
			}
    	}
    	
        if (opt=="Pic2") {
    		foreach(GameObject setting in GameObject.FindGameObjectsWithTag("RightTag")) {
				setting.renderer.material.mainTexture = pic2texture;
			}
    	}
        if (opt=="Pic3") {
    		foreach(GameObject setting in GameObject.FindGameObjectsWithTag("RightTag")) {
				setting.renderer.material.mainTexture = pic3texture;
			}
    	}
        if (opt=="Pic4") {
    		foreach(GameObject setting in GameObject.FindGameObjectsWithTag("RightTag")) {
				setting.renderer.material.mainTexture = pic4texture;
			}
    	}
        if (opt=="Pic5") {
    		foreach(GameObject setting in GameObject.FindGameObjectsWithTag("RightTag")) {
				setting.renderer.material.mainTexture = pic5texture;
			}
    	}
    }

    /// <summary>
    /// Only Pic6 to Pic10 apply here, to LeftTag objects; passing Pic1 to Pic5 does nothing.
    /// </summary>
    public void ChangeLeftColor(string opt) {
    	if (opt=="Pic6") {
    		foreach(GameObject setting in GameObject.FindGameObjectsWithTag("LeftTag")) {
				setting.renderer.material.mainTexture = pic6texture;
			}
    	}
        if (opt=="Pic7") {
    		foreach(GameObject setting in GameObject.FindGameObjectsWithTag("LeftTag")) {
				setting.renderer.material.mainTexture = pic7texture;
			}
    	}
        if (opt=="Pic8") {
    		foreach(GameObject setting in GameObject.FindGameObjectsWithTag("LeftTag")) {
				setting.renderer.material.mainTexture = pic8texture;
			}
    	}
        if (opt=="Pic9") {
    		foreach(GameObject setting in GameObject.FindGameObjectsWithTag("LeftTag")) {
				setting.renderer.material.mainTexture = pic9texture;
			}
    	}
        if (opt=="Pic10") {
    		foreach(GameObject setting in GameObject.FindGameObjectsWithTag("LeftTag")) {
				setting.renderer.material.mainTexture = pic10texture;
			}
    	}
    }

    /// <summary>
    /// Every WallTag object found gets the same texture. Objects created after the call keep their
    /// material's own texture until this runs again.
    /// </summary>
    public void ChangeWallColor(string opt) {
        if (opt=="Blue") {
    		foreach(GameObject setting in GameObject.FindGameObjectsWithTag("WallTag")) {
				setting.renderer.material.mainTexture = bluetexture;
			}
    	}
        if (opt=="Grey") {
    		foreach(GameObject setting in GameObject.FindGameObjectsWithTag("WallTag")) {
				setting.renderer.material.mainTexture = greytexture;
			}
    	}
        if (opt=="Red") {
    		foreach(GameObject setting in GameObject.FindGameObjectsWithTag("WallTag")) {
				setting.renderer.material.mainTexture = redtexture;
			}
    	}
        if (opt=="Green") {
    		foreach(GameObject setting in GameObject.FindGameObjectsWithTag("WallTag")) {
				setting.renderer.material.mainTexture = greentexture;
			}
    	}
    }

    /// <summary>
    /// Same lookup-and-assign scheme for FloorTag objects, with Wood, Check1 and Check2.
    /// </summary>
    public void ChangeFloorColor(string opt) {
    	if (opt=="Wood") {
    		foreach(GameObject setting in GameObject.FindGameObjectsWithTag("FloorTag")) {
				setting.renderer.material.mainTexture = woodtexture;
			}
    	}
        if (opt=="Check1") {
    		foreach(GameObject setting in GameObject.FindGameObjectsWithTag("FloorTag")) {
				setting.renderer.material.mainTexture = check1texture;
			}
    	}
        if (opt=="Check2") {
    		foreach(GameObject setting in GameObject.FindGameObjectsWithTag("FloorTag")) {
				setting.renderer.material.mainTexture = check2texture;
			}
    	}
    }

    /// <summary>
    /// Same scheme for BedTag objects, with Bed1 to Bed3.
    /// </summary>
    public void ChangeBedColor(string opt) {
        if (opt=="Bed1") {
    		foreach(GameObject setting in GameObject.FindGameObjectsWithTag("BedTag")) {
				setting.renderer.material.mainTexture = bed1texture;
			}
    	}
        if (opt=="Bed2") {
    		foreach(GameObject setting in GameObject.FindGameObjectsWithTag("BedTag")) {
				setting.renderer.material.mainTexture = bed2texture;
			}
    	}
        if (opt=="Bed3") {
    		foreach(GameObject setting in GameObject.FindGameObjectsWithTag("BedTag")) {
				setting.renderer.material.mainTexture = bed3texture;
			}
    	}
    }

    /// <summary>
    /// Same scheme for ChairTag objects, with Chair1 and Chair2.
    /// </summary>
    public void ChangeChairColor(string opt) {
        if (opt=="Chair1") {
    		foreach(GameObject setting in GameObject.FindGameObjectsWithTag("ChairTag")) {
				setting.renderer.material.mainTexture = chair1texture;
			}
    	}
        if (opt=="Chair2") {
    		foreach(GameObject setting in GameObject.FindGameObjectsWithTag("ChairTag")) {
				setting.renderer.material.mainTexture = chair2texture;
			}
    	}
    }

    /// <summary>
    /// Same scheme for DoorTag objects, with Door1 and Door2.
    /// </summary>
    public void ChangeDoorColor(string opt) {
        if (opt=="Door1") {
    		foreach(GameObject setting in GameObject.FindGameObjectsWithTag("DoorTag")) {
				setting.renderer.material.mainTexture = door1texture;
			}
    	}
        if (opt=="Door2") {
    		foreach(GameObject setting in GameObject.FindGameObjectsWithTag("DoorTag")) {
				setting.renderer.material.mainTexture = door2texture;
			}
    	}
    }
	
	/// <summary>
	/// Expects "x,y" as decimal numbers with a '.' point; float.Parse throws on a malformed value and the index
	/// throws when the comma is missing.
	/// </summary>
	private void SendTouchXY(string xy) {
		// Any text after a second comma is ignored.
		string[] xyArray = xy.Split(',');
		// Subtracting from Screen.height turns a y counted from the top into one counted from the
		// bottom, as Unity screen coordinates are. For a screen 800 pixels tall, "100,50" gives
		// (100, 750).
		Vector3 pixelPos = new Vector3(float.Parse(xyArray[0], CultureInfo.InvariantCulture),Screen.height-float.Parse(xyArray[1], CultureInfo.InvariantCulture),0.0f);
		if (touchCoord != null) {
			// The label shows the converted position, not the raw input.
			touchCoord.text = "(" + pixelPos.x + "," + pixelPos.y + ")";
		}
    }
}
