using UnityEngine;
using UnityEngine.UI;

public class ScrollImage : MonoBehaviour {

	private Image img;
	private resizeToScreen resize;
	private RectTransform map;

	//array with all the images that are displayed to  the player at the start of the game
	public Sprite[] picturesControls, picturesSlinging, picturesCollecting, picturesUI, picturesPowerMeter, picturesWallJump; 
	public Sprite[] currentPic;
	private int current;
	
	//what image is currently displayed
	private string name;
	private int returnState;
	private bool active;
	private bool clicked;
	
	void Start () {
		img = GetComponent<Image>();
		resize = GetComponent<resizeToScreen>();
		map = GetComponent<RectTransform>();
		
		img.sprite = null;
		active = false;
		current = 0;
		setSize(1);
	}
	
	void Update () {
		if(active){ 
			checkMouse();
		}
	}
	
	//start scrolling through images
	//parameters: returnState for pause menu, unique name to identify object
	public void startDia(int state, string n){
		// Calls while the viewer is open are ignored, so the running sequence and its return state
		// stay in place.
		if(!active){
			active = true;
			name = n;
			returnState = state;
			
			//set values back
			img.color = new Color(1f,1f,1f,1f);
			setSize(0);			
			
			switch(name){
				case "Controls":
					//display controls on map
					currentPic = picturesControls;
					break;
				case "Slinging2":
					//display slingingi info
					currentPic = picturesSlinging;
					break;
					
				case "Collecting":
					//info about collecting Bubbles
					currentPic = picturesCollecting;
					break;
				
				case "UI":
					//show the health and bar
					currentPic = picturesUI;
					break;
				
				case "RightMouseButton":
					//shows the increasing of the power meter and how to use it
					currentPic = picturesPowerMeter;
					break;
					
				case "WallJump":
					//wall jump tutorial
					currentPic = picturesWallJump;
					break;
				
				default:
					break;
			}
			
			// Shows the first picture; if the name matched no case, currentPic keeps the last set
			// chosen.
			nextPic();
		}
	}
	
	//check mouse and perform according action
	//left mousebutton to scroll forwardd
	//right mousebutton to scroll backwards
	public void checkMouse(){
		// The clicked flag ignores a second button release in the very next frame, so one click
		// moves only one picture.
		if(Input.GetMouseButtonUp(0) && !clicked){
			current++;
			clicked = true;
			nextPic();
		} else if(Input.GetMouseButtonUp(1) && !clicked){
			current--;
			clicked = true;
			nextPic();
		} else{
			clicked = false;
		}
	}
	
	//ether the image is ended and object is destroyed or the next image is loaded
	public void nextPic(){
		// An index one past either end means the sequence is over, so stepping back from the first
		// picture closes the viewer just like stepping past the last one.
		if(current < currentPic.Length && current >= 0){ //check if there is a next image
			img.sprite = currentPic[current];
		} else{ //no image anymore
			setSize(1);
			// The pause menu is restored to the state handed in by startDia before the viewer is
			// marked inactive.
			openHelp.pause.setState(returnState);
			openHelp.pause.setClosingPicture(true);
			
			//set values back
			active = false;
			current = 0;
			img.sprite = null;
			img.color = new Color(0.5019608f, 0.5019608f, 0.5019608f);
		}
	}
	
	//resize the image depending which window should be displayed
	public void setSize(int s){
		// Zero gives the enlarged viewer size; any other value gives the normal 1.5 size.
		if(s == 0){
			resize.setFactor(new Vector2(2.8181818f,1.8181818f));
		} else {
			resize.setFactor(new Vector2(1.5f,1.5f));
		}
	}
}
