/*
 * Loads strings from an XML text asset into a static dictionary keyed by "id/type", and offers
 * lookup, counts and word wrap. Awake fills the dictionary only while it is empty, so the first
 * instance loads it and the data stays for later ones. Each level, section, global or credits
 * element supplies an id. Each of its child elements becomes a type, whose list holds the matching
 * language texts.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class Stringy : MonoBehaviour
{
	public TextAsset GameStrings;
	
	public static Dictionary<string, List<string>> byID = new Dictionary<string, List<string>>();
	
	//get specific storyid/type strings.  if pos != 0 get a specific string in case it randomized
	public static string Get(string id,string type,int pos=0)
	{
		// A missing key, or a pos past the end of the list, logs a warning and returns
		// string.Empty.
		if(byID.ContainsKey(id+"/"+type))
		{
			if(byID[id+"/"+type].Count>pos)
				return byID[id+"/"+type][pos];
			else
				Debug.LogWarning("Stringy: no id/type pos: "+id+"/"+type+" "+pos);
		}
		else
			Debug.LogWarning("Stringy: no id/type: "+id+"/"+type);
		
		return string.Empty;
	}
	
	public static string Get(string type,int pos=0)
	{
		return Get("global",type,pos);
	}
	
	//check how many items exist in case you're randomizing
	public static int Count(string id,string type)
	{
		if(byID.ContainsKey(id+"/"+type))
			return byID[id+"/"+type].Count;

		else
			return 0;
	}

	//text wrap
	public static string Wrap(string s, int cols) 
	{ 
		if(s==null)
		{
			Debug.LogWarning("tried to wrap null");
			return null;
		}
		// linei counts the characters on the current line and wsi holds the last space position. A
		// space at or past cols inserts a newline at the earlier space and drops the space after
		// it. For example, "aaa bbb ccc" with cols 5 becomes three lines: aaa, bbb and ccc.
		string output = s; 
		int i=0;
		int wsi = -1;
		int linei = 0;
		foreach(char c in s) 
		{
			if(c==' '||c=='\n')
			{
				if( linei >= cols) 
				{ 
					if(linei==cols) 
						wsi = i; 
					if(wsi > 0&&c==' ') 
					{ 
						output=output.Insert(wsi, "\n"); 
						output=output.Replace("\n ", "\n"); 
						linei = i - wsi - 1; 
						wsi = i; 
					}
				} 
				else 
					wsi = i; 
			}
			
			// A newline in the input starts a fresh line count.
			if (c=='\n') { linei = -1; wsi = -1; }
			
			linei++; 
			i++;
		} 
		// Wraps a last line that is still too long at its final space.
		if (linei >= cols && wsi >= 0) { 
			output=output.Insert(wsi, "\n"); // wrap at last white space seen
			output=output.Replace("\n ", "\n"); // remove starting white space
			linei = i - wsi;
		} 
		
		return output; 
	} 
		
	void Awake()
	{
		// Tags are loaded in this order, so a later tag with the same id/type replaces the earlier
		// list.
		if (byID.Count == 0)
		{
			//load xml
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(GameStrings.text);
				
			XmlNodeList nodeList = doc.GetElementsByTagName("level");
			LoopNodeList(nodeList);
				
			nodeList = doc.GetElementsByTagName("section");
			LoopNodeList(nodeList);
			
			nodeList = doc.GetElementsByTagName("global");
			LoopNodeList(nodeList);
			
			nodeList = doc.GetElementsByTagName("credits");
			LoopNodeList(nodeList);
		}
		
	}

	//loop a node list looking for language specific strings
	private void LoopNodeList(XmlNodeList nodeList)
	{
		// Each id/type list is replaced and then filled with every matching language child, so
		// several entries allow a random pick through Count.
		string def="en";
		string lan=def;
		
		foreach(XmlNode levelNode in nodeList)
		{
			// An element without an id attribute throws here.
			string id=levelNode.Attributes["id"].Value;
			
			foreach(XmlNode node in levelNode.ChildNodes)
			{
				string ntype = node.Name;
				if (node.Name=="level")
				{
					continue;//skip level in order to match objects via Get("coffeehouse","title")
				}
				
				byID[id + "/" + ntype] = new List<string>();
				
				bool found=false;
				foreach(XmlNode child in node.ChildNodes)
				{
					string res;
					if (child.Name==lan)
					{
						// Turns a literal backslash-n in the XML into a real newline, and
						// unescapes ampersands that InnerXml keeps as entities.
						res=child.InnerXml.Replace("\\n", "\n").Replace("&amp;","&");
						byID[id + "/" + ntype].Add(res);
						found=true;
					}
					if (!found&&child.Name==def)
					{
						res=child.InnerXml.Replace("\\n", "\n").Replace("&amp;","&");
						byID[id + "/" + ntype].Add(res);
					}
				}
			}
		}
	}
}
