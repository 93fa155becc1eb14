/*
 * Builds tab-indented XML start and end tags as strings and pulls the text between a node's tags
 * out of a single line.
 */
using UnityEngine;


public class VerySimpleXml
{
	public static string Indent( int num )
	{
		string indent = "\t";

		// Yields the larger of num and 1 tabs: Indent(3) gives three tabs, while 0 or a negative
		// still gives one.
		for( int i = 0; i < num - 1; i++ ) indent += "\t";
		return indent;
	}


	public static string StartNode( string nodeName )
	{
		return '<' + nodeName + '>';
	}


	public static string StartNode( string nodeName, int indent )
	{
		return Indent( indent ) + StartNode( nodeName );
	}


	public static string EndNode( string nodeName )
	{
		return "</" + nodeName + '>';
	}


	public static string EndNode( string nodeName, int indent )
	{
		return Indent( indent ) + EndNode( nodeName );
	}


	public static string NodeValue( string line, string nodeName )
	{
		var startTag = StartNode( nodeName );
		var endTag = EndNode( nodeName );

		// Uses the first start and end tags; for line "<a>5</a>" and node "a", valueStart is 0 + 3
		// = 3 and valueEnd is 4, giving "5".
		int valueStart = line.IndexOf( startTag ) + startTag.Length;
		int valueEnd = line.IndexOf( endTag );
		return line.Substring( valueStart, valueEnd - valueStart );
	}
}
