/*
 * Turns one dictionary text resource into a list of seven-letter words with short definitions and
 * writes that list to a text file. Start loads the resource, splits it into lines and runs
 * ProcessTheFile as a coroutine. The coroutine first rewrites every line through GetDefinition,
 * which strips markup and returns an empty string for any entry it rejects. It then keeps the
 * first entry for each seven-letter word and passes the list to WriteTheFile.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class DefinitionFileCreator : MonoBehaviour
{
	// Data storage
	TextAsset WordList;
	string[] DefinitionArray;
	List<string> FinalList = new List<string>();

	/// <summary>
	/// Entries are kept only when their "@" marker sits at this index, so this is the exact word
	/// length wanted.
	/// </summary>
	int iWordLength = 7;

	void Start()
	{
		// Load the file
		WordList = Resources.Load("WordList/Dictionary/Z", typeof(TextAsset)) as TextAsset;
		DefinitionArray = WordList.text.Split('\n');
		StartCoroutine(ProcessTheFile());
	}
	
	void Update()
	{
	}
	
	private IEnumerator ProcessTheFile()
	{
		for (int i = 0; i < DefinitionArray.Length; i++)
		{
			if (i % 100 == 0)
			{
				yield return 0;
				Debug.Log("Taking a break : " + i);
			}
			
			DefinitionArray[i] = GetDefinition(DefinitionArray[i]);
		}
		
		Debug.Log("COMPLETED FIRST PART!");
		
		for (int i = 0; i < DefinitionArray.Length; i++)
		{
			if (DefinitionArray[i].IndexOf("@") == iWordLength)
			{
				// Remove all words that repeat
				bool bAlreadyExists = false;
				foreach (string s in FinalList)
				{
					// An entry counts as a repeat when an earlier kept entry starts with the same
					// seven characters; the whole kept list is scanned for every candidate.
					if (s.StartsWith(DefinitionArray[i].Substring(0, iWordLength)))
					{
						bAlreadyExists = true;
					}
				}
				
				if (!bAlreadyExists && !DefinitionArray[i].Contains("&") && !DefinitionArray[i].Contains("-")&& !DefinitionArray[i].Contains("@ "))
				{
					FinalList.Add(DefinitionArray[i]);
				}
			}
		}
		
		Debug.Log("Words Found : " + FinalList.Count);
		
		Debug.Log("COMPLETED SECOND PART!");
		
		WriteTheFile();
		
		Debug.Log("ALL COMPLETED!");
	}
	
	/// <summary>
	/// Example: "ABCDEFG(&lt;I&gt;a.&lt;/I&gt;) Bearing no fruit at all. Rare." becomes
	/// "ABCDEFG@a.%Bearing no fruit at all. Rare."; the meaning is cut to "Bearing no fruit at
	/// all." (24 characters, inside 20 to 200), and the result is "ABCDEFG@a. Bearing no fruit at
	/// all.".
	/// </summary>
	private string GetDefinition(string s)
	{
		// Remove all markup
		s = s.Replace("<P>", string.Empty);
		s = s.Replace("</P>", string.Empty);
		s = s.Replace("<B>", string.Empty);
		s = s.Replace("</B> ", string.Empty);
		s = s.Replace("(<I>", "@");
		s = s.Replace("</I>) ", "%");
		s = s.Replace(" esp.", " esp");
		
		// Remove all definitions with wrong stuff in it
		if (s.Contains("comp. of") || s.Contains("superl. of") || s.Contains("imp. of") || s.Contains("pl. of")
		    || s.Contains("Same as ") || s.Contains("See") || s.Contains("Alt.") || s.Contains("interj."))
		{
			return string.Empty;
		}
		
		// Remove anything after the second full stop (Eg : ACARPOUS)
		int iMarkerPlace = s.IndexOf("%");
		string sMeaning = s.Substring(iMarkerPlace + 1);
		string sWord = s.Substring(0, iMarkerPlace + 1);
		int iFirstPeriod = sMeaning.IndexOf(".");
		
		if (iFirstPeriod != -1)
		{
			sMeaning = sMeaning.Substring(0, iFirstPeriod + 1);
		}
		
		// Remove any wrongly formatted words/definitions
		if (sWord.Contains(" ") || sWord.Contains("'") || sWord.Contains("q") || sWord.Contains("Q"))
		{
			return string.Empty;
		}
		
		if (sMeaning.Length > 200 || sMeaning.Length < 20)
		{
			return string.Empty;
		}
		
		s = sWord + sMeaning;
		s = s.Replace("%", " ");
		s = s.Replace("   ", " ");
		s = s.Replace("  ", " ");
		
		return s;
	}
	
	private void WriteTheFile()
	{
		// Every entry ends in "\n", and WriteLine adds one more line end after the last one.
		string sString = string.Empty;
		for (int i = 0; i < FinalList.Count; i++)
		{
			sString += FinalList[i] + "\n";
		}
		
		
		StreamWriter w = new StreamWriter("c:\\Welvera's Stuff\\WordList.txt");
		w.WriteLine(sString);
		w.Close();
	}
}
