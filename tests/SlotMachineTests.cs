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
		Launch();
		Play.Press( SlotScene.emptySpace );
		Engine.Run( 0.4f );
		Assert.Equal( "240 Rupees", scene.coinsText.text );
		var stopped = new float[3];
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
	}
}
