/*
 * Converts objects to and from XML with XmlSerializer and stores the text through ES2 using
 * LocalSaveConfig's settings. Serialize and Deserialize add LocalSaveConfig's path prefix, while
 * the FullPath variants take the name as given; Serialize2 and Deserialize2 work on strings only.
 * Failures inside the try blocks are logged rather than thrown, and reads then return default(T).
 */
using UnityEngine;
using System.Xml.Serialization;
using System;
using System.IO;
 

public class ESXMLSerializer
{	
	public static void SerializeFromFullPath <T>(string fileName,T instance)
	{
		try
		{
			string strXML = Serialize2(instance);
			ES2.Save (strXML, fileName, LocalSaveConfig.ES2Config);
		}
		catch(Exception ex)
		{
			Debug.LogError (ex);
		}
	}

	public static void Serialize <T>(string fileName ,T instance)
	{
		SerializeFromFullPath<T>(LocalSaveConfig.GetSavePath(fileName), instance);
	}

	public static string Serialize2 <T>(T instance)
	{
		try
		{	
			XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            // An empty prefix mapped to an empty namespace stops XmlSerializer from writing the
            // xsi and xsd declarations on the root element.
            ns.Add(string.Empty, string.Empty);	
			XmlSerializer serializer = new XmlSerializer(typeof(T));						
			using (var textWriter = new  StringWriter())
			{
				serializer.Serialize(textWriter, instance,ns);
				return textWriter.ToString ();
			}			
		}
		catch(Exception ex)
		{
			Debug.LogError (ex);	
			return null;
		}
	}
	
	public static T DeserializeFromFullPath <T>(string fileName)
		{
		// A missing save is reported as a warning, not an error, and yields default(T), which is
		// null for reference types.
		if (ES2.Exists (fileName, LocalSaveConfig.ES2Config) == false) 
			{
				Debug .LogWarning("Deserialize - Do not have the file: "+fileName);
				return default(T);
			}
		
		try
		{
		    string data = ES2.Load<string>(fileName, LocalSaveConfig.ES2Config);
            
			XmlSerializer des = new XmlSerializer(typeof(T));
			using (StringReader text = new StringReader(data))
			{
				T instance = (T)des.Deserialize(text);				
				if (instance != null)
				{				
					return instance;
				}
				else
				{
					Debug.LogError ("Cannot Deserialize");	
					return default(T);
				}
			}
		}
		catch(Exception ex)
		{
			Debug.LogError (ex);			
			return default(T);
		}
	}
	
	public static T Deserialize <T>(string fileName)
	{
		// Uses the same prefix as Serialize, so a name saved with one is found by the other.
		return DeserializeFromFullPath<T>(LocalSaveConfig.GetSavePath(fileName));
	}	


	public static T Deserialize2 <T>(string data)
	{
		try
		{
			XmlSerializer des = new XmlSerializer(typeof(T));
			using (StringReader text = new StringReader(data))
			{
				T instance = (T)des.Deserialize(text);				
				if (instance != null)
				{				
					return instance;
				}
				else
				{
					Debug.LogError ("Cannot Deserialize");	
					return default(T);
				}
			}
		}
		catch(Exception ex)
		{
			Debug.LogError (ex);			
			return default(T);
		}
	}
}
