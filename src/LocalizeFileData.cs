/// <summary>
/// Holds fixed-size arrays of 12 locale file names and 4 font symbol names.
/// </summary>
public class LocalizeFileData
{
	public string[] localeFile = new string[ 12 ];
	public string[] fontSymbol = new string[ 4 ];	
}
