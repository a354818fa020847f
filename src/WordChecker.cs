using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Editor tool that lists words from a resource word list that WordListManager does not recognise.
/// </summary>
public class WordChecker : MonoBehaviour 
{
	
	// Data storage
	TextAsset WordList;
	string[] WordArray;
	List<string> FinalList = new List<string>();
	
	void Start()
	{
		// Load the file
		WordList = Resources.Load("WordList/Words_Ana", typeof(TextAsset)) as TextAsset;
		// Any '\r' of a Windows file is dropped, so it does not stay on the end of each word.
		WordArray = WordList.text.Replace("\r", "").Split('\n');
		
		CheckForMissingWords();
	}
	
	
	private void RemoveWronglySizedWords()
	{
		Debug.Log("Starting Filter");
		
		foreach (string s in WordArray)
		{
			// Keeps words of 3 to 7 characters, the lengths the puzzle vocabulary uses.
			if (s.Length > 2 && s.Length < 8)
			{
				FinalList.Add(s);
			}
		}
		
		Debug.Log("Done Filtering");
		WriteTheFile();
	}
	
	private void CheckForMissingWords()
	{
		foreach (string s in WordArray)
		{
			// Lines shorter than seven characters, such as an empty last line, hold no word to check.
			if (s.Length < 7) continue;
			string sTempWord = s.ToLower();
			sTempWord = sTempWord.Substring(0, 7);
			
			if (sTempWord.Contains("'") || sTempWord.Contains("q") || sTempWord.Contains("&"))
			{
				Debug.Log("CONTAINS ERROR " + sTempWord);
			}
			else if (!WordListManager.CheckWord(sTempWord))
			{
				FinalList.Add(sTempWord.ToLower());
			}
		}
		
		WriteTheFile();
	}
	
	private void CheckForMissingBrackets()
	{
		foreach (string s in WordArray)
		{
			string sTempWord = s.ToLower();

			// Lists lines that contain these abbreviation patterns.
			if (sTempWord.Contains("x.") || sTempWord.Contains("v.") || sTempWord.Contains("i."))
			{
				FinalList.Add(sTempWord.ToLower());
			}
		}
		
		WriteTheFile();
	}
	
	private void WriteTheFile()
	{
		string sString = string.Empty;
		for (int i = 0; i < FinalList.Count; i++)
		{
			sString += FinalList[i] + "\n";
		}
		

		StreamWriter w = new StreamWriter("c:\\Welvera's Stuff\\WordList.txt");
		w.WriteLine(sString);
		w.Close();
		Debug.Log("File Written");
	}
	
}
