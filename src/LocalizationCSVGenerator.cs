/*
 * On Start, writes a CSV of the terms used by active Localize components, one row per component
 * whose term is found by I2 Localization, with one column per language and a final term column.
 * Touch-specific translations are used where present, otherwise the general ones. The file under
 * Assets/Resources is overwritten on each run.
 */
using UnityEngine;
using I2.Loc;

using System.Collections.Generic;
using System.Text;
using System;
using System.Linq;
using System.IO;

public class LocalizationCSVGenerator : MonoBehaviour
{

    public int NoOfLanguages = 11;


    string GetPath()
    {
        return Application.dataPath + "/Resources/YALGHARLocalizationFile.csv";
    }
    // Use this for initialization
    void Start ()
    {


        Localize[] loc = FindObjectsOfType<Localize>();

       
        List<string[]> listItemsToCsv = new List<string[]>();
        // The array is sized NoOfLanguages+1 and receives twelve fixed header entries; with the
        // default 11 they fill it exactly.
        string[] header = new string[NoOfLanguages+1];
        header[0] = "English";
        header[1] = "Arabic";
        header[2] = "French";
        header[3] = "Russian";
        header[4] = "Chinese";
        header[5] = "Japanese";
        header[6] = "Persian";
        header[7] = "Spanish";
        header[8] = "Portuguese";
        header[9] = "German";
        header[10] = "Turkish";
        header[11] = "Term";
        listItemsToCsv.Add(header);
        //add the items in the array essentially
        for (int i = 0; i < loc.Length; i++)
        {
            // Terms not found are skipped, and a term used by several components gives one row per
            // component.
            TermData term = LocalizationManager.GetTermData(loc[i].Term);
            string[] item = new string[NoOfLanguages+1];
            if (term != null)
            {
                for (int p = 0; p < term.Languages_Touch.Length; p++)
                {
                    if(term.Languages_Touch[p]==string.Empty || term.Languages_Touch[p]==null)
                    {
                        // Commas become spaces so a translation cannot split into extra columns
                        // under the comma delimiter.
                        item[p] = term.Languages[p].Replace(",", " ");
                    }
                    else
                    item[p] = term.Languages_Touch[p].Replace(",", " ");
                }
                // The term key goes in the column right after the languages, index 11 when there
                // are 11.
                item[term.Languages_Touch.Length] = term.Term;
                listItemsToCsv.Add(item);
            }
            
        }


        //Turn the list into an array
        string[][] outputAsArray = new string[listItemsToCsv.Count][];
        for (int index = 0; index < outputAsArray.Length; index++)
            outputAsArray[index] = listItemsToCsv[index];

        int length = outputAsArray.GetLength(0);
        string delimiter = ",";

        StringBuilder sb = new StringBuilder();

        for (int index = 0; index < length; index++)
            sb.AppendLine(string.Join(delimiter, outputAsArray[index]));


        StreamWriter outStream = System.IO.File.CreateText(GetPath());


        outStream.WriteLine(sb);
        outStream.Close();

        Debug.Log("CSV Saved Successfully To Path = "+GetPath());

    }

}
