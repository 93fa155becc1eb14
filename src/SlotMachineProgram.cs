/*
 * Runs a three-reel slot machine. Start finds named child objects and loads the reel textures from
 * Resources. Update and LateUpdate then act on a click flag that is set by Click. The Luck
 * coroutine charges for a pull, stops the reels one at a time, and starts Jackpot, FreeGame or
 * NoLuck based on which textures match. The running1/2/3, machineRuns and stop flags are shared by
 * the frame methods and the coroutines, so a reel's texture changes only while its flag is set.
 * Score changes go through UpdateScore, which scrolls both coin texts from the old value to the
 * new one.
 */
using UnityEngine;
using System.Collections;

public class SlotMachineProgram : MonoBehaviour
{
	public TextMesh		coinsText;
	public TextMesh		coinsText2;
	public TextMesh		bottomTitle;
	
	public Material		twoInARowMat;
	public Material		threeInARowMat;
	
	/// <summary>
	/// Count of wins in a row. Jackpot and FreeGame raise it and NoLuck resets it to zero;
	/// CheckNumTimesInARow pays a combo bonus from 2 upward.
	/// </summary>
	private int numTimesWonInARow;
	
	/// <summary>
	/// Set by Click and cleared at the end of every LateUpdate. Update runs before LateUpdate, so
	/// both of them see a click during that one frame only.
	/// </summary>
	private bool		isClicking;
	
	public GameObject	notifyPrefab;
	public Transform	notifyStartPoint;
	
	public Transform	twoInARow;
	
	/// <summary>
	/// The 250 start value is kept only on a first launch; later launches overwrite it with the
	/// saved value. coinsPerPull is both the cost of a pull and the refund paid by FreeGame.
	/// </summary>
	private int score=250,
				comboVal=20,
				jackpotVal=5000,
				winSevensVal=1000,
				winBarsVal=500,
				winBellsVal=100,
				winGrapesVal=50,
				winMelonVal=30,
				winOrangeVal=20,
				winPlumVal=10,
				winLimeVal=10,
				coinsPerPull=10;
	
	public Texture[] icons;
	/// <summary>
	/// Folder under Resources whose assets Start loads into icons.
	/// </summary>
	private string slotIconsFolderName="Slot_Icons";
	/// <summary>
	/// Icon index shown on the spinning reels, recomputed in every spinning frame.
	/// </summary>
	private int index=0;
	private Material mat1, mat2, mat3;
	private Transform roll_1, roll_2, roll_3;
	private Transform speed_1, speed_2, speed_3;
	private Transform button1, button2, button3;
	/// <summary>
	/// Set when the player stops a reel early. Luck then shortens each remaining wait to 0.1
	/// seconds, and it clears the flag after the last wait.
	/// </summary>
	private bool stop;
	public string	startButton		= "q";
	public string	stopButton		= "e"; 
	/// <summary>
	/// slotSpeed rises by one in each spinning frame and drives the icon index. minSpinSeconds and
	/// maxSpinSeconds bound the random wait before each reel stops.
	/// </summary>
	private float	slotSpeed		= 12f,
					minSpinSeconds	= 1.5f,
					maxSpinSeconds	= 3f;
	
	private Transform nr_board;
	private Transform nr_1, nr_2, nr_3, nr_4;
	
	/// <summary>
	/// Prevents a second WinBoard loop from starting. WinBoard sets it while cycling, and Jackpot
	/// clears it after stopping the loop by name.
	/// </summary>
	private bool winBoardRuns;
	
	private Transform flashLight;
	private bool flashLightTurning;
	
	private Transform arrowBoard;
	
	private Transform backG;
	public 	bool	useBackBlendColor=true;
	public	Color	secFadeColor=Color.magenta;
	private	Color	back_Col1	= Color.white,
					back_Col2 	= Color.grey;
	
	public	float	colorBlendSpeed=1f;
	
	/// <summary>
	/// backRefCol is the target chosen by BackColorBlend; backMainCol eases toward it in every
	/// frame.
	/// </summary>
	private	Color	backRefCol,
					backMainCol;
	
	/// <summary>
	/// True while BackColorBlend runs, so LateUpdate keeps only one of them going.
	/// </summary>
	private	bool	colorCoroutine=false;
		
	public AudioClip leverPullClip;
	public AudioClip buttonPress1Clip;
	public AudioClip buttonPress2Clip;
	public AudioClip rollStopClip;
	public AudioClip lose1Clip;
	public AudioClip lose2Clip;
	public AudioClip freeGameClip;
	public AudioClip winClip;
	public AudioClip resetMachineClip;
	
	/// <summary>
	/// One flag per reel, true while that reel spins. Reels stop in order 1, 2, 3, and LateUpdate's
	/// nested checks depend on that order.
	/// </summary>
	private bool running1, running2;
	public bool running3;
	private bool machineRuns;
	/// <summary>
	/// True during Jackpot's 2.5-second display. FreeGame skips its payout while it is set, and
	/// WinBoard stops looping.
	/// </summary>
	private bool _jackPot;
	
	public static SlotMachineProgram singleton;

	void Awake()
	{
		// The first instance to wake becomes the shared instance; later ones leave it unchanged.
		if(singleton == null)
			singleton=this;
	}
	
	void	OnDisable()
	{
		Debug.Log("SAVING SCORE on OnDisable");
		// Saves the score for InitialLaunchOrSetScore to restore on the next launch.
		PlayerPrefs.SetInt("savedScore",score);
	}
	
	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a missing key, so a first launch keeps the default score.
	/// Otherwise the saved score is restored. In both cases, -1 makes UpdateScore write the text at
	/// once without scrolling.
	/// </summary>
	void InitialLaunchOrSetScore()
	{
		int numTimesLaunched=PlayerPrefs.GetInt("numTimesLaunched");
		if(numTimesLaunched<=0)
		{
			//initial launch
			UpdateScore(-1,0);
		}
		else
		{
			score=PlayerPrefs.GetInt("savedScore");
			UpdateScore(-1,0);
		}
		
		numTimesLaunched++;
		PlayerPrefs.SetInt("numTimesLaunched",numTimesLaunched);
	}

	public void Click()
	{
		isClicking = true;
	}
	
	/// <summary>
	/// Maps the name of the first reel's texture to a payout field, and returns 0 for an unknown
	/// name. Jackpot calls it three times, so that texture must not change in between.
	/// </summary>
	private int GetJackpotVal()
	{
		Debug.Log(mat1.mainTexture.name);
		
		if (mat1.mainTexture.name == "Icon_001")
			return winMelonVal;
		if (mat1.mainTexture.name == "Icon_002")
			return winLimeVal;
		if (mat1.mainTexture.name == "Icon_003")
			return winGrapesVal;
		if (mat1.mainTexture.name == "Icon_004")
			return winBellsVal;
		if (mat1.mainTexture.name == "Icon_005")
			return jackpotVal;
		if (mat1.mainTexture.name == "Icon_006")
			return winOrangeVal;
		if (mat1.mainTexture.name == "Icon_007")
			return winSevensVal;
		if (mat1.mainTexture.name == "Icon_008")
			return winBarsVal;
		if (mat1.mainTexture.name == "Icon_009")
			return winPlumVal;
			
		return 0;
	}

	/// <summary>
	/// Looks only at direct children, matched by exact name. A child that is missing leaves its
	/// field null.
	/// </summary>
	void Start()
	{
		InitialLaunchOrSetScore();
		
		foreach (Transform child in transform)
		{
			if (child.name == "arrow_board")
				arrowBoard = child;
			if (child.name == "button_1")
				button1 = child;
			if (child.name == "button_2")
				button2 = child;
			if (child.name == "button_3")
				button3 = child;
			if (child.name == "flashLight")
				flashLight = child;
			if (child.name == "nr_1")
				nr_1 = child;
			if (child.name == "nr_2")
				nr_2 = child;
			if (child.name == "nr_3")
				nr_3 = child;
			if (child.name == "nr_4")
				nr_4 = child;
			if (child.name == "nr_board")
				nr_board = child;
			if (child.name == "roll_1")
				roll_1 = child;
			if (child.name == "roll_2")
				roll_2 = child;
			if (child.name == "roll_3")
				roll_3 = child;
			
			if (child.name == "slotM_back")
				backG = child;
			
			if (child.name == "speed_1")
				speed_1 = child;
			if (child.name == "speed_2")
				speed_2 = child;
			if (child.name == "speed_3")
				speed_3 = child;

		}

	// Each loaded asset is cast to Texture. Jackpot compares reel textures with icons by position,
	// so the order of this array matters.
	Object[] objects = Resources.LoadAll(slotIconsFolderName);
    icons = new Texture[objects.Length];
       for(int i=0; i<objects.Length;i++)
       {
           icons[i] = (Texture)objects[i];
       }
		// Reading .material gives each reel its own material instance, so setting one reel's
		// texture does not change the others.
		mat1 = roll_1.renderer.material;
		mat2 = roll_2.renderer.material;
		mat3 = roll_3.renderer.material;

		index = 0;
		
		// The board and the speed overlays stay hidden until a pull starts.
		nr_board.gameObject.active = false;
		flashLight.renderer.material.SetColor("_Color", Color.black);
		
		speed_1.gameObject.active = false;
		speed_2.gameObject.active = false;
		speed_3.gameObject.active = false;
	}
	
	/// <summary>
	/// While the machine runs, each click stops the first reel that is still spinning, in order 1,
	/// 2, 3, and sets stop so that Luck shortens its later waits. The C key starts a Jackpot
	/// directly, even with no pull.
	/// </summary>
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.C))
			StartCoroutine(Jackpot());
		
		if (isClicking)
		{	
			if (machineRuns)
			{
				if (running1)
				{
					stop = true;
					running1 = false;
					speed_1.gameObject.active = false;
					button1.gameObject.active = true;
					
					if (buttonPress1Clip != null)
					{
						audio.clip = buttonPress1Clip;
						audio.Play();
					}
				}
				else if (running2)
				{
					stop = true;
					running2 = false;
					speed_2.gameObject.active = false;
					button2.gameObject.active = true;
					
					if (buttonPress2Clip != null)
					{
						audio.clip = buttonPress2Clip;
						audio.Play();
					}
				}
				else if (running3)
				{
					stop = true;
					running3 = false;
					speed_3.gameObject.active = false;
					button3.gameObject.active = true;
					
					nr_board.gameObject.active = false;
					
					audio.clip = buttonPress1Clip;
					audio.Play();
				}
			}
		}
	}
	
	/// <summary>
	/// The background colour eases toward its target. An idle click starts a pull. While reel 3
	/// spins, it drives the reel textures and the blinking buttons.
	/// </summary>
	void LateUpdate()
	{
		if (icons.Length==0)  //been having a problem with the icons not grabbing
		    return;
	
		//COLOR BLEND
		if(useBackBlendColor)
		{
			if(!colorCoroutine)
				StartCoroutine(BackColorBlend());
			
			// Each frame moves deltaTime*colorBlendSpeed of the remaining distance. For example,
			// at 60 fps and a speed of 1, that is about 1.7% per frame.
			backMainCol 		= 	Color.Lerp(backMainCol,backRefCol,Time.deltaTime*colorBlendSpeed);
			backG.renderer.material.color	=	backMainCol;
		}

		// Luck sets machineRuns before its first yield, so later clicks go to Update's stop branch
		// and do not start another pull.
		if (isClicking && !machineRuns)
		{	
			StartCoroutine(Luck());
			animation.Play();
		}
		else if (running3)
		{	
			// slotSpeed only ever changes by whole steps and deltaTime is below one, so truncation
			// normally leaves index equal to slotSpeed mod the icon count. With 9 icons and
			// slotSpeed 12, the index is 3. The slotSpeed++ below then moves the reels on by one
			// icon per frame.
			index = (int)(Time.deltaTime+ slotSpeed);
			index = index%icons.Length;
			mat3.mainTexture = icons[index];
			slotSpeed++;
			
			// Hides the button for the first second of each 1.9-second cycle, which makes it
			// blink.
			if (Time.time % 1.9f < 1)
				button3.gameObject.active = false;
			else
				button3.gameObject.active = true;
			
			if (running2)
			{
				if (Time.time % 1.7f < 1)
					button2.gameObject.active = false;
				else
					button2.gameObject.active = true;
				
					// Half the time reel 2 shows reel 1's texture. Reel 1 stops first, so this
					// raises the chance that the first two reels match.
					if (Random.Range(0,2)==1)
						mat2.mainTexture = mat1.mainTexture;
					else
						mat2.mainTexture = icons[index];
			
				// Reel 1 is updated only while reels 2 and 3 also spin; the stop order keeps that
				// true.
				if (running1)
				{
					if (Time.time % 1.6f < 1)
						button1.gameObject.active = false;
					else
						button1.gameObject.active = true;
					
					mat1.mainTexture = icons[index];
				}
			}
			
			// Wraps slotSpeed back once it passes 1000, so it keeps growing from 100.
			if (slotSpeed > 1000.0f)
				slotSpeed = 100.0f;
		}
		if (flashLightTurning)
		{
			// Spins the light at 600 degrees per second while a win is showing.
			flashLight.Rotate(Vector3.up * (600 * Time.deltaTime));
			if (_jackPot)
			{
				if (Time.time % 2 < 1)
					nr_board.gameObject.active = true;
				else
					nr_board.gameObject.active = false;
					
				if (Time.time % 1.7f < 1)
				{
					button1.gameObject.active = false;
					button2.gameObject.active = false;
					button3.gameObject.active = false;
				}
				else
				{
					button1.gameObject.active = true;
					button2.gameObject.active = true;
					button3.gameObject.active = true;
				}
			}
		}
		// The arrow board blinks once every two seconds, and only while the machine is idle.
		if (Time.time % 2 < 1 && !machineRuns)
			arrowBoard.gameObject.active = true;
		else
			arrowBoard.gameObject.active = false;
		
		isClicking = false;
	}

	/// <summary>
	/// Runs one pull from start to finish. The result depends on the textures left on the reels
	/// when they stop.
	/// </summary>
	IEnumerator Luck()
	{
		machineRuns = true;
				
		score-=coinsPerPull;
		// Keeps the score from going below zero. With a score of 5, it becomes 0, and the text
		// then scrolls from 10 down to 0.
		score=Mathf.Clamp(score,0,int.MaxValue);
		UpdateScore(score+coinsPerPull,0.3f,false);
		
		if (leverPullClip != null)
		{
			audio.clip = leverPullClip;
			audio.Play();
		}
		
		// Started by name so that Jackpot can stop it with StopCoroutine("WinBoard").
		if (!winBoardRuns)
			StartCoroutine("WinBoard");
		
		running1 = true;
		running2 = true;
		running3 = true;
		
		speed_1.gameObject.active = true;
		speed_2.gameObject.active = true;
		speed_3.gameObject.active = true;
		nr_board.gameObject.active = true;
		
		// Each reel waits a random 1.5 to 3 seconds, or 0.1 seconds once the player has pressed
		// stop.
		if (!stop)
			yield return new WaitForSeconds(Random.Range(minSpinSeconds,maxSpinSeconds));
		else
			yield return new WaitForSeconds(0.1f);
			
		speed_1.gameObject.active = false;
		button1.gameObject.active = true;
		running1 = false;
		if (rollStopClip != null)
		{
			audio.clip = rollStopClip;
			audio.Play();
		}
		
		if (!stop)
			yield return new WaitForSeconds(Random.Range(minSpinSeconds,maxSpinSeconds));
		else
			yield return new WaitForSeconds(0.1f);
		speed_2.gameObject.active = false;
		button2.gameObject.active = true;
		running2 = false;
		if (rollStopClip != null)
		{
			audio.clip = rollStopClip;
			audio.Play();
		}
			
		if (!stop)
			yield return new WaitForSeconds(Random.Range(minSpinSeconds,maxSpinSeconds));
		else
			yield return new WaitForSeconds(0.1f);
			
		stop = false;
		speed_3.gameObject.active = false;
		button3.gameObject.active = true;
		running3 = false;
		if (rollStopClip != null)
		{
			audio.clip = rollStopClip;
			audio.Play();
		}
		
		// Only reels 1 and 2 decide a win. If all three match, the result is Jackpot followed by
		// FreeGame. If only the first two match, it is FreeGame. Anything else is NoLuck.
		if (mat1.mainTexture.name == mat2.mainTexture.name)
		{
			if (mat2.mainTexture.name == mat3.mainTexture.name)
				StartCoroutine(Jackpot());
			// After a Jackpot, FreeGame finds _jackPot already set, because Jackpot sets it before
			// its first yield, so no refund is paid.
			StartCoroutine(FreeGame());
		}
		else
			StartCoroutine(NoLuck());
			
		nr_board.gameObject.active = false;
			
		// WinBoard's loop checks this only between full cycles, so it can keep moving for up to
		// 1.2 seconds afterwards.
		machineRuns = false;
	}

	/// <summary>
	/// Raises the streak, flashes the light, stops WinBoard and parks nr_board on a marker chosen
	/// by reel 1's icon. It then pays the payout and shows a notification and an ad. After 2.5
	/// seconds it ends the display.
	/// </summary>
	IEnumerator Jackpot()
	{
		numTimesWonInARow++;
		CheckNumTimesInARow();
		
		SpeechManager.singleton.PlayAmazingMusic();
		
		_jackPot = true;
		flashLightTurning = true;
		flashLight.renderer.material.SetColor("_Color", Color.white);
		StopCoroutine("WinBoard");
		winBoardRuns = false;
	
		if(winClip!=null)
		{
			audio.clip=winClip;
			audio.Play();
		}
		
		// Reads icons[0] through icons[8], so the array needs at least nine entries.
		if (mat1.mainTexture == icons[0])
			nr_board.position = nr_2.position;
		
		if (mat1.mainTexture == icons[1])
			nr_board.position = nr_4.position;
		
		if (mat1.mainTexture == icons[2])
			nr_board.position = nr_1.position;
		
		if (mat1.mainTexture == icons[3])
			nr_board.position = nr_4.position;
		
		if (mat1.mainTexture == icons[4])
			nr_board.position = nr_1.position;
		
		if (mat1.mainTexture == icons[5])
			nr_board.position = nr_3.position;
		
		if (mat1.mainTexture == icons[6])
			nr_board.position = nr_2.position;
		
		if (mat1.mainTexture == icons[7])
			nr_board.position = nr_3.position;

        if (mat1.mainTexture == icons[8])
            nr_board.position = nr_4.position;
        
		// The score rises first, so the text scrolls from the old value to the new one over 3
		// seconds. For example, a score of 100 and a payout of 50 scroll from 100 to 150.
		score+= GetJackpotVal();
		UpdateScore(score-GetJackpotVal(),3);
		
		Debug.Log("JACKPOT!");
		
		StartCoroutine(Notify("+"+GetJackpotVal().ToString()));
		
		AdManager.singleton.ShowAd();
		
		yield return new WaitForSeconds(2.5f);
		
		flashLight.renderer.material.SetColor("_Color", Color.black);
		flashLightTurning = false;
		
		_jackPot = false;
	}
	
	/// <summary>
	/// Refunds coinsPerPull with light and sound unless a jackpot is showing. The score changes
	/// only after the one-second wait.
	/// </summary>
	IEnumerator FreeGame()
	{
		if (!_jackPot)
		{
			numTimesWonInARow++;
			CheckNumTimesInARow();
			
			
			SpeechManager.singleton.PlayAmazingMusic();
			
			flashLightTurning = true;
			flashLight.renderer.material.SetColor("_Color", Color.white);
			
			if (freeGameClip != null)
			{
				audio.clip = freeGameClip;
				audio.Play();
			}
			
			StartCoroutine(Notify("+"+coinsPerPull.ToString()));
			
			AdManager.singleton.ShowAd();
			
			yield return new WaitForSeconds(1.0f);
			
			flashLight.renderer.material.SetColor("_Color", Color.black);
			flashLightTurning = false;
			
			Debug.Log("FREE GAME");
			score+= coinsPerPull;
			UpdateScore(score-coinsPerPull,2);
		}
	}
		
	IEnumerator NoLuck()
	{
		// With the streak back at zero, CheckNumTimesInARow adds no bonus.
		numTimesWonInARow=0;
		CheckNumTimesInARow();
		
		// Plays a losing clip only when both are set, choosing between them by whether the current
		// second is even or odd.
		if (lose1Clip != null && lose2Clip != null)
		{
			if (Time.time % 2 < 1)
				audio.clip = lose1Clip;
			else
				audio.clip = lose2Clip;
			
			audio.Play();
		}
		yield return new WaitForSeconds(0.3f);
	}
	
	/// <summary>
	/// Two wins in a row show the two-in-a-row banner; three or more show the three-in-a-row
	/// banner. Both add comboVal (20), before the win's own payout is added.
	/// </summary>
	void		CheckNumTimesInARow()
	{
		Debug.Log("NUM TIMES IN A ROW "+numTimesWonInARow);
		if(numTimesWonInARow==2)
		{
			StartCoroutine(SlideCombo(2));
			score+=comboVal;
			UpdateScore(score-comboVal,1.5f);
		}
		else if(numTimesWonInARow>2)
		{
			StartCoroutine(SlideCombo(3));
			score+=comboVal;
			UpdateScore(score-comboVal,1.5f);
		}
	}
	
	/// <summary>
	/// Tweens the banner to x -10 over 0.3 seconds, holds for one second, then tweens it to x 10.
	/// The y and z values stay fixed.
	/// </summary>
	IEnumerator	SlideCombo(int num)
	{
		if(num==3)
			twoInARow.renderer.material=threeInARowMat;
		else
			twoInARow.renderer.material=twoInARowMat;
		
		Go.to(twoInARow.transform,0.3f, new TweenConfig()
		             .position(new Vector3(-10,2.130238f,2.993574f))
		             .setEaseType(EaseType.QuadIn));
		yield return new WaitForSeconds(1f);
		Go.to(twoInARow.transform,0.3f, new TweenConfig()
		             .position(new Vector3(10,2.130238f,2.993574f))
		             .setEaseType(EaseType.QuadIn));
	}
	
	/// <summary>
	/// First picks a random target between white and secFadeColor. back_Col1 is white, so the
	/// second target is always white. One cycle takes 3 to 5 seconds.
	/// </summary>
	IEnumerator BackColorBlend()
	{
		colorCoroutine=true;
	
		back_Col2	=	secFadeColor;		
		backRefCol	= 	Color.Lerp(back_Col1,back_Col2,Random.value);
		
		yield return new WaitForSeconds(Random.Range(1.5f,2.5f));
		back_Col2	=	Color.white;		
		backRefCol	= 	Color.Lerp(back_Col1,back_Col2,Random.value);
		
		yield return new WaitForSeconds(Random.Range(1.5f,2.5f));
		
		colorCoroutine=false;
	}
	
	/// <summary>
	/// Moves nr_board across markers 4, 3, 2, 1 every 0.3 seconds. The loop condition is checked
	/// once per four-step cycle.
	/// </summary>
	IEnumerator WinBoard()
	{
		while(!_jackPot && machineRuns)
		{
			winBoardRuns = true;
			nr_board.position = nr_4.position;
			yield return new WaitForSeconds(0.3f);
			
			nr_board.position = nr_3.position;
			yield return new WaitForSeconds(0.3f);
			
			nr_board.position = nr_2.position;
			yield return new WaitForSeconds(0.3f);
			
			nr_board.position = nr_1.position;
			yield return new WaitForSeconds(0.3f);
			
			winBoardRuns = false;
		}
	}
	
	/// <summary>
	/// Spawns the notification prefab, moves it 2 units up relative to its start over 2.5 seconds,
	/// and fades its listed renderers to transparent white. It is destroyed after 3 seconds. The
	/// prefab needs a Notification component.
	/// </summary>
	IEnumerator Notify(string text)
	{
		var notification = (GameObject)Instantiate(notifyPrefab, notifyStartPoint.position, Quaternion.identity);
		
		Notification not = notification.GetComponent<Notification>();
		not.textM.text = text;
		
		Go.to(notification.transform, 2.5f, new TweenConfig().position(Vector3.up*2, true).setEaseType(EaseType.QuadOut));
		
		foreach (var r in not.renderers)
			Go.to(r.transform, 2.5f, new TweenConfig().materialColor(new Color(1,1,1,0), MaterialColorType.Color).setEaseType(EaseType.QuadIn));
		
		yield return null;
		
		Destroy(notification, 3);
	}
	
	void UpdateScore(int startingNumber,float timeToScroll)
	{
		UpdateScore(startingNumber,timeToScroll,true);
	}
	
	/// <summary>
	/// -1 is a sentinel that writes the score at once, without a suffix. Otherwise both texts
	/// scroll from startingNumber to the current score, and only coinsText plays the scale pulse.
	/// The suffix is a space, then the first character of bottomTitle in upper case, then fixed
	/// letters.
	/// </summary>
	void UpdateScore(int startingNumber,float timeToScroll,bool doscale)
	{
		var letter = bottomTitle.text[0].ToString();
		var plural = " " +letter.ToUpper() +"upees";
		if (startingNumber == -1)
		{
			coinsText.text = score.ToString();
			coinsText2.text = score.ToString();
		}
		else
		{
			StartCoroutine(ScrollNumberByTime(startingNumber,score,coinsText,plural,timeToScroll,doscale)) ;
			StartCoroutine(ScrollNumberByTime(startingNumber,score,coinsText2,plural,timeToScroll,false)) ;
		}
	}
	

	/// <summary>
	/// Shows a truncated linear interpolation each frame; 100 to 150 over 3 seconds shows 125 at
	/// 1.5 seconds. Equal endpoints return without writing the text. Otherwise the exact
	/// destination is written at the end, and with doScale the text grows to 0.1457 and shrinks
	/// back to 0.0857 over 0.4 seconds.
	/// </summary>
	public IEnumerator ScrollNumberByTime(int startNumber, int destination,TextMesh tm, string suffix, float totalTime,bool doScale)
	{
		float timeElapsed = 0;
		int currNum = startNumber;
		
		if (currNum == destination)
			yield break;
		
		while (timeElapsed < totalTime)
		{
			currNum = (int)Mathf.Lerp(startNumber, destination, timeElapsed/totalTime);
			tm.text = string.Empty + currNum + suffix;
			yield return null;
			timeElapsed += Time.deltaTime;
		}
		tm.text = string.Empty + destination + suffix;
		
		if(doScale)
		{
			Go.to(tm.transform, 0.1f, new TweenConfig().scale(.14573053f).setEaseType(EaseType.QuadInOut));
			yield return new WaitForSeconds(0.1f);
			
			Go.to(tm.transform, 0.3f, new TweenConfig().scale(0.08573052f).setEaseType(EaseType.QuadInOut));
		}
	}
}
