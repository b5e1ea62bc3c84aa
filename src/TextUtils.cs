/*
 * Converts between a list of strings and one comma-joined string, with "-" standing for an empty
 * result.
 */
using UnityEngine;
using System.Collections.Generic;

using System;

public class TextUtils
{
	public TextUtils ()
	{
	}

	public static string GetStringFormatFromList(List<string> list) 
	{
		if(list == null) return string.Empty;
		
		string retStr = string.Empty;
		
		for(int i=0 ; i<list.Count ; i++) 
		{
			retStr += list[i];
			
			if(i != list.Count -1) 
			{
				retStr += ",";
			}
		}
		
		// An empty list, or one holding a single empty string, becomes "-", which parsing turns
		// back into an empty list.
		if(retStr == string.Empty) 
		{
			retStr = "-";
		}
		
		return retStr;
	}
	
	public static List<string> GetListFromStringFormat(string compactForm) 
	{
		if(string.IsNullOrEmpty(compactForm) || compactForm == "-") 
		{
			return new List<string>();
		}
		
		// Percent-escapes are decoded before the split, so an encoded comma also splits.
		return new List<string>(Uri.UnescapeDataString(compactForm).Split(new char[] { ',' }));
	}
}
