/*
 * Checks helper components and static helpers: each component test starts a fresh scene, adds the
 * component and runs one frame so its start-up code runs before the checks, while the wrap and XML
 * checks call static methods with no scene.
 */
using UnityEngine;
using Xunit;

public class UtilityTests
{
	[Fact]
	public void MeshSwapSpawnsHighPolyOnDesktopAndLowPolyOnIPhone()
	{
		Play.NewScene();
		DemoScenes.Build( "meshswap" );
		Engine.Frame();
		Assert.Equal( "(1.0, 2.0, 3.0)", GameObject.Find( "HighPolyObject(Clone)" ).transform.position.ToString() );
		Assert.Null( GameObject.Find( "LowPolyObject(Clone)" ) );
		Play.NewScene();
		Engine.SetPlatform( RuntimePlatform.IPhonePlayer, 480, 320 );
		DemoScenes.Build( "meshswap" );
		Engine.Frame();
		// Restores the stub's default platform and 960×640 screen before asserting, so a failing
		// assert cannot leave later tests on iPhone.
		Engine.SetPlatform( RuntimePlatform.LinuxPlayer, 960, 640 );
		Assert.Equal( "(1.0, 2.0, 3.0)", GameObject.Find( "LowPolyObject(Clone)" ).transform.position.ToString() );
		Assert.Null( GameObject.Find( "HighPolyObject(Clone)" ) );
	}

	[Fact]
	public void RenderQueueSorterSetsTheQueuesOnceAndRemovesItself()
	{
		Play.NewScene();
		Material front = new Material(), back = new Material();
		var sorter = SlotScene.Add<RenderQueueSorter>( "Sorter", Vector3.zero );
		sorter.queueGroups = new[]
		{
			new RenderQueueSorter.QueueGroup { queue = 3100, materials = new[] { front, null } },
			new RenderQueueSorter.QueueGroup { queue = 2900, materials = new[] { back } }
		};
		Engine.Frame();
		Assert.Equal( 3100, front.renderQueue );
		Assert.Equal( 2900, back.renderQueue );
		Assert.Null( sorter.gameObject.GetComponent<RenderQueueSorter>() );
		var later = SlotScene.Add<RenderQueueSorter>( "LaterSorter", Vector3.zero );
		later.queueGroups = new[] { new RenderQueueSorter.QueueGroup { queue = 1000, materials = new[] { front } } };
		Engine.Frame();
		// A second sorter added later must leave front at 3100 yet still remove itself.
		Assert.Equal( 3100, front.renderQueue );
		Assert.Null( later.gameObject.GetComponent<RenderQueueSorter>() );
	}

	[Fact]
	public void StringyAnswersFromItsTableAndWarnsOfMissingEntries()
	{
		Play.NewScene();
		// The doubled backslash puts a literal backslash-n in the table, which Get must turn into
		// a newline; the two en entries of hint are positions 0 and 1.
		SlotScene.Add<Stringy>( "Strings", Vector3.zero ).GameStrings = new TextAsset(
			"<strings><level id=\"coffeehouse\"><title><en>Coffee House</en><fr>Cafe</fr></title>" +
			"<hint><en>Look left</en><en>Look\\nright</en></hint></level>" +
			"<global id=\"global\"><ok><en>OK &amp; go</en></ok></global></strings>" );
		Engine.Frame();
		Assert.Equal( "Coffee House", Stringy.Get( "coffeehouse", "title" ) );
		Assert.Equal( "Look\nright", Stringy.Get( "coffeehouse", "hint", 1 ) );
		Assert.Equal( 2, Stringy.Count( "coffeehouse", "hint" ) );
		Assert.Equal( "OK & go", Stringy.Get( "ok" ) );
		Assert.Equal( "", Stringy.Get( "tearoom", "title" ) );
		Assert.Equal( "", Stringy.Get( "coffeehouse", "hint", 2 ) );
		Assert.Equal( 0, Stringy.Count( "tearoom", "title" ) );
		// Only the two failed Get calls log, in call order; the failed Count stays silent.
		Assert.Equal( "Stringy: no id/type: tearoom/title\nStringy: no id/type pos: coffeehouse/hint 2\n", Play.log.ToString() );
	}

	[Fact]
	public void WrapBreaksAtTheLastSpaceBeforeTheColumn()
	{
		// At column 10, "one two th" breaks at its last space, giving "one two"; "three four" fits
		// exactly, so a line may reach the column.
		Assert.Equal( "one two\nthree four\nfive six", Stringy.Wrap( "one two three four five six", 10 ) );
		// An existing newline starts a new count.
		Assert.Equal( "one two\nthree four\nfive", Stringy.Wrap( "one two\nthree four five", 10 ) );
		Assert.Equal( "aaaa\nbbbb", Stringy.Wrap( "aaaa\nbbbb", 5 ) );
		Assert.Equal( "short", Stringy.Wrap( "short", 10 ) );
		Assert.Null( Stringy.Wrap( null, 10 ) );
	}

	[Fact]
	public void VerySimpleXmlBuildsIndentedTagsAndReadsANodesValue()
	{
		Assert.Equal( "\t\t\t<level>", VerySimpleXml.StartNode( "level", 3 ) );
		Assert.Equal( "\t</level>", VerySimpleXml.EndNode( "level", 0 ) );
		Assert.Equal( "5", VerySimpleXml.NodeValue( "\t\t<score>5</score>", "score" ) );
	}
}
