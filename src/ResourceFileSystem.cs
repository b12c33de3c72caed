/*
 * Serves the JSON file interface, storing contexts in PlayerPrefs and reading text files; with
 * subPath "a", Read("b") opens dataPath/Data/text/a/b.txt. Write only logs an error.
 */
using PriveLio.Diagnostics ;
using JsonFx.Json ;
using UnityEngine;

using IO = System.IO ;

public class ResourceFileSystem : IJsonFileSystem 
{
	public static string subPath ;

	public string LoadContext( string key )
	{
		return PlayerPrefs.GetString( key ) ;
	}
	
	public void SaveContext( string key, string content )
	{
		PlayerPrefs.SetString( key, content ) ;
	}
	
	public string Read( string path )
	{
		string text = IO.File.ReadAllText( Application.dataPath + "/Data/text/" + subPath +"/"+ path +".txt" ) ; 
		return text ;
	}

	public void Write( string path, string content )
	{
		Debug.LogError("ResourceFileSystem.Write is not implemented while writing "+ path) ;
	}
}
