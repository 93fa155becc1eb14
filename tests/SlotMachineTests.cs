using System.IO;
using UnityEngine;
using Xunit;

public class SlotMachineTests
{
	SlotScene scene;

	SlotScene Launch( int seed = 1 )
	{
		Play.NewScene( seed );
		scene = SlotScene.Build();
		Engine.Frame();
		return scene;
	}

	[Fact]
	public void FirstLaunchShows250AndTheNextLaunchTheSavedScore()
	{
		Launch();
		Assert.Equal( "250", scene.coinsText.text );
		Assert.Equal( "250", scene.coinsText2.text );
		Play.Press( SlotScene.emptySpace );
		Engine.Run( 1 );
		// Quit before Clear lets the first session save its 240; the rebuild skips NewScene, which
		// would delete the saved preferences.
		Engine.Quit();
		Engine.Clear();
		scene = SlotScene.Build();
		Engine.Frame();
		Assert.Equal( "240", scene.coinsText.text );
		Assert.Equal( "240", scene.coinsText2.text );
	}

	[Fact]
	public void APullCostsTenCoinsAndTheReelsStopOneByOne()
	{
		Launch( 52 );
		Play.Press( SlotScene.emptySpace );
		Engine.Run( 0.4f );
		Assert.Equal( "240 Rupees", scene.coinsText.text );
		var stopped = new float[3];
		// A zero in stopped means that reel has not yet been seen with its speed strip inactive,
		// hence the 0 < stopped[0] check.
		for( int frame = 0; frame < 600; frame++ )
		{
			Engine.Frame();
			for( int i = 0; i < 3; i++ )
			{
				if( stopped[i] == 0 && !scene.speeds[i].gameObject.activeSelf )
					stopped[i] = Time.time;
			}
		}
		Assert.True( 0 < stopped[0] && stopped[0] < stopped[1] && stopped[1] < stopped[2] );
		var log = Play.log.ToString();
		int outcomes = ( log.Contains( "FREE GAME" ) ? 1 : 0 ) + ( log.Contains( "JACKPOT!" ) ? 1 : 0 ) + ( log.Contains( "NUM TIMES IN A ROW 0" ) ? 1 : 0 );
		Assert.Equal( 1, outcomes );
		Assert.Contains( "JACKPOT!", log );
		// 250 less the ten-coin pull, plus the 5000 jackpot, gives 5240.
		Assert.Equal( "5240 Rupees", scene.coinsText.text );
	}

	[Fact]
	public void APullDownToZeroShowsZero()
	{
		Play.NewScene();
		// A later launch with ten saved coins, so one pull takes the count to exactly zero.
		PlayerPrefs.SetInt( "numTimesLaunched", 1 );
		PlayerPrefs.SetInt( "savedScore", 10 );
		scene = SlotScene.Build();
		Engine.Frame();
		Play.Press( SlotScene.emptySpace );
		Engine.Run( 0.4f );
		Assert.Equal( "0 Rupees", scene.coinsText.text );
		Assert.Equal( "0 Rupees", scene.coinsText2.text );
	}

	[Fact]
	public void PressesWhileSpinningStopTheReels()
	{
		Launch();
		Play.Press( SlotScene.emptySpace );
		Engine.Run( 0.2f );
		for( int i = 0; i < 3; i++ )
		{
			Assert.True( scene.speeds[i].gameObject.activeSelf );
			Play.Press( SlotScene.emptySpace );
			// Each press, with its one frame, stops reel i while the later reels were still
			// spinning.
			Assert.False( scene.speeds[i].gameObject.activeSelf );
		}
	}

	[Fact]
	public void AJackpotPaysTheFirstReelsIconAndMovesTheBoard()
	{
		Launch();
		scene.rolls[0].material.mainTexture = (Texture)Resources.LoadAll( "Slot_Icons" )[4];
		Engine.PressKey( KeyCode.C );
		Engine.Run( 0.1f );
		Assert.Equal( GameObject.Find( "nr_1" ).transform.position, scene.nrBoard.position );
		Assert.Equal( "+5000", GameObject.Find( "Notify(Clone)" ).GetComponent<TextMesh>().text );
		Engine.Run( 3.5f );
		// With no pull made, 250 + 5000 = 5250 once the notice has gone.
		Assert.Equal( "5250 Rupees", scene.coinsText.text );
		Assert.Null( GameObject.Find( "Notify(Clone)" ) );
	}

	[Fact]
	public void TwoWinsInARowPayTheComboAndALossResetsTheCount()
	{
		Launch( 7 );
		Engine.PressKey( KeyCode.C );
		Engine.Run( 3.5f );
		Assert.Equal( "280 Rupees", scene.coinsText.text );
		Engine.PressKey( KeyCode.C );
		Engine.Run( 0.5f );
		Assert.Equal( -10, scene.comboBoard.position.x, 3 );
		Engine.Run( 3 );
		Assert.Equal( 10, scene.comboBoard.position.x, 3 );
		Assert.Equal( "330 Rupees", scene.coinsText.text );
		Play.Press( SlotScene.emptySpace );
		Engine.Run( 12 );
		Engine.PressKey( KeyCode.C );
		Engine.Run( 0.5f );
		Assert.Equal( 10, scene.comboBoard.position.x, 3 );
		// Split gives two parts only if the reset message appears once, and the count must climb
		// to 1 again after it.
		var afterLoss = Play.log.ToString().Split( "NUM TIMES IN A ROW 0" );
		Assert.Equal( 2, afterLoss.Length );
		Assert.Contains( "NUM TIMES IN A ROW 1", afterLoss[1] );
	}

	[Fact]
	public void TheAboutPanelTogglesAndBlocksSpins()
	{
		Launch();
		Play.Press( SlotScene.aboutButton );
		Assert.Equal( "Close", scene.aboutLabel.text );
		Assert.True( scene.aboutPane.activeSelf );
		Play.Press( SlotScene.emptySpace );
		Engine.Run( 1 );
		Assert.Equal( "250", scene.coinsText.text );
		Assert.False( scene.speeds[0].gameObject.activeSelf );
		Play.Press( SlotScene.aboutButton );
		Assert.Equal( "About", scene.aboutLabel.text );
		Assert.False( scene.aboutPane.activeSelf );
	}

	[Fact]
	public void TheFirstPressZoomsTheCameraInOverOneSecond()
	{
		Launch();
		var far = scene.camera.position;
		Play.Press( SlotScene.emptySpace );
		Engine.Run( 0.5f );
		Assert.InRange( scene.camera.position.z, far.z + 0.1f, scene.closePoint.position.z - 0.1f );
		Engine.Run( 0.6f );
		Assert.Equal( scene.closePoint.position, scene.camera.position );
		// With closePoint moved back to the start, a camera that still ends away from it shows the
		// later press did not zoom again.
		scene.closePoint.position = far;
		Engine.Run( 12 );
		Play.Press( SlotScene.emptySpace );
		Engine.Run( 1.1f );
		Assert.NotEqual( far, scene.camera.position );
	}

	[Fact]
	public void TheBackgroundScrollsSidewaysWhenIdleAndUpFastWhileTheThirdReelSpins()
	{
		Launch();
		Engine.Run( 1 );
		var idle = scene.background.GetTextureOffset( "_MainTex" );
		Assert.Equal( 0.5f, idle.x, 1 );
		Assert.Equal( 0, idle.y );
		var strip = scene.speeds[2].sharedMaterial.GetTextureOffset( "_MainTex" );
		Play.Press( SlotScene.emptySpace );
		Engine.Run( 0.1f );
		var spinning = scene.background.GetTextureOffset( "_MainTex" );
		Assert.Equal( idle.x, spinning.x, 1 );
		// About 0.5 in 0.1 seconds while spinning, against about 0.5 sideways over a whole idle
		// second.
		Assert.Equal( 0.5f, spinning.y, 1 );
		Assert.True( scene.speeds[2].sharedMaterial.GetTextureOffset( "_MainTex" ).y > strip.y );
	}

	[Fact]
	public void AFreeGamePaysTenAndRequestsAnAd()
	{
		Launch();
		Play.Press( SlotScene.emptySpace );
		// Twelve seconds let every reel stop; the free game's ten makes up the pull's ten, back to
		// 250.
		Engine.Run( 12 );
		Assert.Equal( "250 Rupees", scene.coinsText.text );
		Assert.Contains( "FREE GAME", Play.log.ToString() );
		Assert.Contains( "PlayHaven: content request for placement \"ad\"", Play.log.ToString() );
	}
}
