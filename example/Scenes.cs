/*
 * The host's part: builds each scene in code, as Unity would load it from a scene file (the objects,
 * their inspector fields and the child names that the scripts look up).
 */
using UnityEngine;

public class SlotScene
{
	// Screen points of a press on empty space and on the About button (960x640 screen).
	public static readonly Vector3 emptySpace = new Vector3( 480, 320, 0 ), aboutButton = new Vector3( 864, 64, 0 );

	public SlotMachineProgram machine;
	public TextMesh coinsText, coinsText2, aboutLabel;
	public GameObject aboutPane;
	public Transform camera, closePoint, comboBoard, nrBoard;
	public Material background;
	public Renderer[] rolls = new Renderer[3], speeds = new Renderer[3];
	public SpeechManager speech;

	public static SlotScene Build()
	{
		// Set before anything else, because the screen points above assume 960x640; LinuxPlayer
		// makes Platforms.platform give Standalone.
		Engine.SetPlatform( RuntimePlatform.LinuxPlayer, 960, 640 );
		var scene = new SlotScene();

		var gui = Add<GUIManager>( "GUI", Vector3.zero );
		// The chained assignments hand the same object to the script and to the scene, so the host
		// reads exactly what the script writes.
		gui.aboutPane = scene.aboutPane = Object( "AboutPane", new Vector3( 0, 0, 5 ) );
		gui.guiCam = Add<Camera>( "GUICamera", new Vector3( 0, 0, -10 ) );
		gui.aboutButtonText = scene.aboutLabel = Add<TextMesh>( "AboutLabel", new Vector3( 6, -4, 0 ) );
		gui.aboutButtonText.text = "About";
		// Placed on the label with size 2x1, so it covers x 5 to 7 and y -4.5 to -3.5.
		Add<BoxCollider>( "AboutButton", new Vector3( 6, -4, 0 ) ).size = new Vector3( 2, 1, 1 );

		var machine = scene.machine = Add<SlotMachineProgram>( "SlotMachine", Vector3.zero );
		machine.gameObject.AddComponent<AudioSource>();
		machine.gameObject.AddComponent<Animation>();
		// The loop needs at least three entries here, all Textures, or the index or the cast
		// throws.
		var icons = Resources.LoadAll( "Slot_Icons" );
		// The order is load-bearing: roll_1..3 sit at indexes 10 to 12 and speed_1..3 at 14 to 16,
		// which the i - 10 and i - 14 below rely on, so inserting or removing a name shifts them.
		string[] children = { "arrow_board", "button_1", "button_2", "button_3", "flashLight", "nr_1", "nr_2", "nr_3", "nr_4", "nr_board", "roll_1", "roll_2", "roll_3", "slotM_back", "speed_1", "speed_2", "speed_3" };
		for( int i = 0; i < children.Length; i++ )
		{
			// A 4-wide grid only keeps the children apart, e.g. roll_1 (i = 10) at (2,2,0) and
			// speed_3 (i = 16) at (0,4,0).
			var child = Object( children[i], new Vector3( i % 4, i / 4, 0 ) ).transform;
			child.parent = machine.transform;
			if( children[i].StartsWith( "roll_" ) )
			{
				scene.rolls[i - 10] = child.renderer;
				// Each child has its own Material from Object, so this texture shows on that roll
				// only.
				child.renderer.sharedMaterial.mainTexture = (Texture)icons[i - 10];
			}
			if( children[i].StartsWith( "speed_" ) )
				scene.speeds[i - 14] = child.gameObject.AddComponent<SlotSpeedFlow>().renderer;
			if( children[i] == "nr_board" )
				scene.nrBoard = child;
		}
		machine.coinsText = scene.coinsText = Add<TextMesh>( "CoinsText", new Vector3( -3, 4, 0 ) );
		machine.coinsText2 = scene.coinsText2 = Add<TextMesh>( "CoinsText2", new Vector3( 3, 4, 0 ) );
		machine.bottomTitle = Add<TextMesh>( "BottomTitle", new Vector3( 0, -4, 0 ) );
		machine.bottomTitle.text = "Rupee Slots";
		machine.twoInARowMat = new Material { name = "TwoInARow" };
		machine.threeInARowMat = new Material { name = "ThreeInARow" };
		machine.twoInARow = scene.comboBoard = Object( "ComboBoard", new Vector3( 10, 2.130238f, 2.993574f ) ).transform;
		// Kept far below the view at y -100 and given to the machine as notifyPrefab; its
		// renderers list pairs its own renderer with the child NotifyBack's.
		var notify = Add<Notification>( "Notify", new Vector3( 0, -100, 0 ) );
		notify.textM = notify.gameObject.AddComponent<TextMesh>();
		var back = Object( "NotifyBack", new Vector3( 0, -100, 1 ) );
		back.transform.parent = notify.transform;
		notify.renderers = new[] { notify.renderer, back.GetComponent<Renderer>() };
		machine.notifyPrefab = notify.gameObject;
		machine.notifyStartPoint = Object( "NotifyStart", new Vector3( 0, 1, -1 ) ).transform;

		var cameraManager = Add<CameraManager>( "MainCamera", new Vector3( 0, 0, -20 ) );
		scene.camera = cameraManager.transform;
		cameraManager.camPosFar = Object( "CamPosFar", new Vector3( 0, 0, -20 ) ).transform;
		// The camera itself starts at (0,0,-20), the same place as CamPosFar.
		cameraManager.camPosClose = scene.closePoint = Object( "CamPosClose", new Vector3( 0, 1, -12 ) ).transform;

		Add<BackgroundManager>( "Background", new Vector3( 0, 0, 10 ) ).backgroundMat = scene.background = new Material { name = "Background" };
		Add<AdManager>( "Ads", Vector3.zero ).gameObject.AddComponent<PlayHavenContentRequester>();

		var speech = scene.speech = Add<SpeechManager>( "Speech", Vector3.zero );
		speech.src = speech.gameObject.AddComponent<AudioSource>();
		speech.srcIntro = speech.gameObject.AddComponent<AudioSource>();
		speech.musicSrc = speech.gameObject.AddComponent<AudioSource>();
		// 44100 * 3 samples at 44100 Hz gives AudioClip.Create a length of 3 seconds.
		speech.musicSrc.clip = AudioClip.Create( "AmazingMusic", 44100 * 3, 1, 44100, false, false );
		speech.dynamicTextMesh = Add<TextMesh>( "MachineName", new Vector3( 0, 5, 0 ) );
		speech.dynamicTextMesh.text = "Lucky Rupee.xml";
		return scene;
	}

	// An object with a renderer of its own material, as every visible object of the scene has.
	public static GameObject Object( string name, Vector3 position )
	{
		var o = new GameObject( name );
		o.transform.position = position;
		// A new Material per object keeps changes to one object's material off every other object.
		o.AddComponent<Renderer>().sharedMaterial = new Material { name = name };
		return o;
	}

	public static T Add<T>( string name, Vector3 position ) where T : Component
	{
		return Object( name, position ).AddComponent<T>();
	}
}

public static class DemoScenes
{
	// The tween demos (simple, path, chain, flow) give their cubes; meshswap gives its spawner.
	public static Transform[] Build( string demo )
	{
		// Only chain and flow get three cubes; every other name, meshswap and unknown ones
		// included, gets one, and an unknown name adds no script and returns that cube.
		var cubes = new Transform[demo == "chain" || demo == "flow" ? 3 : 1];
		for( int i = 0; i < cubes.Length; i++ )
			cubes[i] = SlotScene.Object( "Cube" + ( i + 1 ), new Vector3( i * 3, 0, 0 ) ).transform;
		switch( demo )
		{
			case "simple":
				SlotScene.Add<SimpleTween>( "SimpleTween", Vector3.zero ).cube = cubes[0];
				break;
			case "path":
				var path = SlotScene.Add<PathTweenGUI>( "PathTweenGUI", Vector3.zero );
				path.cube = cubes[0];
				path.optionalLookTarget = SlotScene.Object( "LookTarget", new Vector3( 4, 6, 8 ) ).transform;
				break;
			case "chain":
				SlotScene.Add<TweenChainGUI>( "TweenChainGUI", Vector3.zero ).cubes = cubes;
				break;
			case "flow":
				SlotScene.Add<TweenFlowGUI>( "TweenFlowGUI", Vector3.zero ).cubes = cubes;
				break;
			case "meshswap":
				var swap = SlotScene.Add<MeshSwapExample>( "MeshSwap", new Vector3( 1, 2, 3 ) );
				swap.highPolyObject = SlotScene.Object( "HighPolyObject", new Vector3( 0, -100, 0 ) );
				swap.lowPolyObject = SlotScene.Object( "LowPolyObject", new Vector3( 0, -100, 0 ) );
				// Meshswap returns the spawner's transform instead of the cubes.
				return new[] { swap.transform };
		}
		return cubes;
	}
}
