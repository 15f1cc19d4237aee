/*
 * Runs the tutorial as a state machine over InstructionState. Each Show_ method sets the panel
 * title and text and shows or hides gameplay objects, and Btn_Click acts on the current state.
 * Gameplay scripts call in to move forward: DragByTouch_Tuto triggers Serve, and the ball and
 * table scripts trigger ReturnBall, Spin, Success or a retry. The final state stores a
 * tutorial-done preference and loads the menu through the loading scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TutorialHandler : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake, before any Start, because the other scripts reach the handler only through
	/// this static.
	/// </summary>
	public static TutorialHandler _instance;

	public enum InstructionState
	{
		Welcome,
		HoldingRacket,
		ReturnBall,
		Serve,
		Spin,
		Success
	}

	public InstructionState e_InstructionState;
	public Text Text_Title;
	public Text Text_Content;

	public GameObject _gGameplayObj;

	public GameObject Ui_Obj;

	public GameObject TT_Ball;
	public GameObject AI_Bat;

	public Image im_Hand;
	public Image im_Bat;

	private bool mb_ReturnBallShown;

	void Awake()
	{
		_instance = this;
	}

	void Start () 
	{
		e_InstructionState = InstructionState.Welcome;
	
		im_Hand.enabled = false;
		im_Bat.enabled = false;
		Text_Title.text = "PRACTICE";
		// The greeting inserts the user name stored under the key StaticVariables._sUserName.
		Text_Content.text = "HI " + PlayerPrefs.GetString(StaticVariables._sUserName) + ", WELCOME TO THE " +
			  				"\nWORLD OF TABLE TENNIS";
	}

	/// <summary>
	/// Reached from the HoldingRacket button press. It shows the gameplay, hides the panel and the
	/// ball, and starts the hand hint after one second.
	/// </summary>
	void  Show_Hold()
	{
		_gGameplayObj.SetActive(true);

		Invoke ("Call_HoldIns",1);
		Ui_Obj.SetActive(false);
		TT_Ball.SetActive(false);
    }
	void Call_HoldIns()
	{
		im_Hand.enabled = true;
		// The hand hint slides to x 800 over 2 seconds and back, looping until Show_Serve hides
		// it.
		iTween.MoveTo(im_Hand.gameObject, iTween.Hash("x",800,
		                                              "time",2f,
		                                              "easetype",iTween.EaseType.linear,
		                                              "looptype",iTween.LoopType.pingPong));
	}

	public void Show_Serve()
	{
		e_InstructionState = InstructionState.Serve;
		Ui_Obj.SetActive(true);
		im_Hand.enabled = false;
		Text_Title.text = "2.SERVE";
		Text_Content.text = "NOW LET'S LEARN HOW TO SERVE";
    }
	/// <summary>
	/// Starting the serve step resets the player bat and stops the AI bat following. It also
	/// disables the AI bat's collider and shows the ball plus a bat hint that swings to x 300 and
	/// tilts 32 degrees.
	/// </summary>
	void Show_BallAction()
	{
		DragByTouch_Tuto._instance.MainBat.transform.position = new Vector3(0,0,-0.4f);
		DragByTouch_Tuto._instance.MainBat.transform.rotation = Quaternion.Euler(0,180,0);
		AIScript_Tuto.aiscript.mb_AIStart = false;
		im_Bat.enabled = true;
		iTween.MoveTo(im_Bat.gameObject, iTween.Hash("x",300,
		                                              "time",2f,
		                                              "easetype",iTween.EaseType.linear,
		                                              "looptype",iTween.LoopType.pingPong));
		iTween.RotateTo(im_Bat.gameObject, iTween.Hash("z",32,
		                                              "time",2f,
		                                              "easetype",iTween.EaseType.linear,
		                                              "looptype",iTween.LoopType.pingPong));
		
		TT_Ball.SetActive(true);
		AI_Bat.GetComponent<BoxCollider>().enabled = false;
		Ui_Obj.SetActive(false);

	}

	public void Show_ReturnBall()
	{

		im_Bat.enabled = false;

        // The return instruction appears only after the serve reached a BallTrigger, and only
        // once, although both BallScript_Tuto and TbleBtmColliders_Tuto call this.
        if (BallScript_Tuto.Instance.mb_SeriveDone && !mb_ReturnBallShown)
		{
			mb_ReturnBallShown = true;
			e_InstructionState = InstructionState.ReturnBall;
			Ui_Obj.SetActive(true);
			Text_Title.text = "3.RETURN BALL";
			Text_Content.text = "NICE!! NOW LET'S LEARN HOW TO " +
				"\nRETURN THE BALL";
		}

    }

	/// <summary>
	/// Restarts the return exercise. It resets both bats, puts the ball at z 9, and re-enables the
	/// AI bat collider. Setting Service_AI makes BallScript_Tuto serve on its next Update, and
	/// mb_Tuto arms the attempt that BallScript_Tuto judges.
	/// </summary>
	public void Show_ReturnBallAction()
	{
		Debug.Log("---- Again");
		DragByTouch_Tuto._instance.MainBat.transform.position = new Vector3(0,0,-0.4f);
		DragByTouch_Tuto._instance.MainBat.transform.rotation = Quaternion.Euler(0,180,0);

		TT_Ball.transform.position = new Vector3(0,0,9);
		AI_Bat.GetComponent<BoxCollider>().enabled = true;
		AI_Bat.transform.position = new Vector3(0,0,10.15f);
		AI_Bat.transform.rotation = Quaternion.Euler(0,180,0);
		Ui_Obj.SetActive(false);
		AIScript_Tuto.aiscript.mb_AIStart = true;
		AIScript_Tuto.aiscript.Service_AI = true;
		if (!AIScript_Tuto.aiscript.mb_Tuto)
		{
			AIScript_Tuto.aiscript.mb_Tuto = true;
		}
		Debug.Log("---- Came here");
	}
	public void Show_Success()
	{
		e_InstructionState = InstructionState.Success;
		Ui_Obj.SetActive(true);
		_gGameplayObj.SetActive(false);
		Text_Title.text = "CONGRATULATIONS";
		Text_Content.text = "YOU'VE COMPLTED TUTORIAL " +
			"\n NOW LETS CREATE YOUR PROFILE";
	}

	public void Show_Spin()
	{
		e_InstructionState = InstructionState.Spin;
		Ui_Obj.SetActive(true);
		_gGameplayObj.SetActive(false);
		Text_Title.text = "4.Drag Bat ";
		Text_Content.text = "GOOD!! NOW LET'S LEARN HOW TO " +
			"\nSPIN THE BALL";
	}

	/// <summary>
	/// The spin step reuses the return-ball setup; Btn_Click reactivates gameplay first because
	/// Show_Spin hid it.
	/// </summary>
	public void Show_SpinAction()
	{
		Show_ReturnBallAction();
   	}

	public void Btn_Click()
	{
		// The Welcome press only changes the text and state, so the hold step needs a second
		// press. The Success press saves the tutorial flag as the string "true" before loading.
		switch (e_InstructionState)
		{
		case InstructionState.Welcome:
			Text_Title.text = "1.Holding Racket";
			Text_Content.text = "YOU NEED TO PRESS AND HOLD " +
				"\nYOUR FINGER ON RACKET";
			e_InstructionState = InstructionState.HoldingRacket;
			break;
		case InstructionState.HoldingRacket:
			Show_Hold();
			break;
		case InstructionState.Serve:
			Show_BallAction();
            break;
		case InstructionState.ReturnBall:
			Show_ReturnBallAction();
			break;
		case InstructionState.Spin:
			_gGameplayObj.SetActive(true);
			Show_SpinAction();
			break;
		case InstructionState.Success:
			_gGameplayObj.SetActive(false);
			PlayerPrefs.SetString(StaticVariables._sTutorialCheck,"true");
			StaticVariables._sSceneToLoad= "MenuScene";
			SceneManager.LoadScene ("LoadingPage");
			
			break;
			
		}
	}
}
