/*
 * Sorts the word list for one letter into files by word length. Start loads the resource
 * "WordList/Words_" plus sLetter, splits it into lines and calls SortWordsBySize. That method puts
 * each line into the list for its length, 3 to 7, then has WriteTheFiles write each list to its
 * own file.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class WordListSplitter : MonoBehaviour 
{
	
	// Data storage
	TextAsset WordList;
	string[] WordArray;

	List<string> Final3 = new List<string>();
	List<string> Final4 = new List<string>();
	List<string> Final5 = new List<string>();
	List<string> Final6 = new List<string>();
	List<string> Final7 = new List<string>();
	
	/// <summary>
	/// Chooses both the input and the output names: "Z" reads Words_Z and writes WordList_Z_3.txt
	/// through WordList_Z_7.txt.
	/// </summary>
	string sLetter = "Z"; 
	
	void Start()
	{
		// Load the file
		WordList = Resources.Load("WordList/Words_" + sLetter, typeof(TextAsset)) as TextAsset;
		// Any '\r' of a Windows file is dropped first, as it would add one to every length and push
		// words into the next bucket.
		WordArray = WordList.text.Replace("\r", "").Split('\n');
		
		SortWordsBySize();
	}
	
	
	private void SortWordsBySize()
	{
		Debug.Log("Starting Filter");
		
		// Lines shorter than 3 or longer than 7 characters, empty ones included, go into no list
		// and are never written.
		foreach (string s in WordArray)
		{
			if (s.Length == 3)
			{
				Final3.Add(s);
			}
			else if (s.Length == 4)
			{
				Final4.Add(s);
			}
			else if (s.Length == 5)
			{
				Final5.Add(s);
			}
			else if (s.Length == 6)
			{
				Final6.Add(s);
			}
			else if (s.Length == 7)
			{
				Final7.Add(s);
			}
		}
		
		Debug.Log("Done Filtering");
		WriteTheFiles();
	}

	private void WriteTheFiles()
	{
		// Each block joins one list with "\n" after every word, WriteLine adds one more line end,
		// and each new StreamWriter replaces any file of the same name.
		string sString = string.Empty;
		for (int i = 0; i < Final3.Count; i++)
		{
			sString += Final3[i] + "\n";
		}
		
		StreamWriter w = new StreamWriter("c:\\Welvera's Stuff\\WordList_" + sLetter + "_3.txt");
		w.WriteLine(sString);
		w.Close();
		
		
		
		
		sString = string.Empty;
		for (int i = 0; i < Final4.Count; i++)
		{
			sString += Final4[i] + "\n";
		}
		
		w = new StreamWriter("c:\\Welvera's Stuff\\WordList_" + sLetter + "_4.txt");
		w.WriteLine(sString);
		w.Close();
		
		
		
		
		sString = string.Empty;
		for (int i = 0; i < Final5.Count; i++)
		{
			sString += Final5[i] + "\n";
		}
		
		w = new StreamWriter("c:\\Welvera's Stuff\\WordList_" + sLetter + "_5.txt");
		w.WriteLine(sString);
		w.Close();
		
		
		
		
		sString = string.Empty;
		for (int i = 0; i < Final6.Count; i++)
		{
			sString += Final6[i] + "\n";
		}
		
		w = new StreamWriter("c:\\Welvera's Stuff\\WordList_" + sLetter + "_6.txt");
		w.WriteLine(sString);
		w.Close();
		
		
		
		
		sString = string.Empty;
		for (int i = 0; i < Final7.Count; i++)
		{
			sString += Final7[i] + "\n";
		}
		
		w = new StreamWriter("c:\\Welvera's Stuff\\WordList_" + sLetter + "_7.txt");
		w.WriteLine(sString);
		w.Close();
		

		Debug.Log("File Written");
	}
	
	
}
