using UnityEngine;
using UnityEngine.UI;

public class ExpeditionWeatherUI : MonoBehaviour
{
	public Image	weatherImage;
	public Text		weatherBuffDesc;
	public Text		weatherTitle;
	public Sprite	sprSunny;
	public Sprite	sprWindy;
	public Sprite	sprRainy;

	public Color[]	titelTextColors;

	/// <summary>
	/// Weather IDs 1 to 3 are the only known values; any other ID gives no sprite and empty keys.
	/// </summary>
	private Sprite	GetWeatherSprite(int _weather_id)
	{
		switch(_weather_id)
		{
		case 1:		return	this.sprSunny;	
		case 2:		return	this.sprWindy;	
		case 3:		return	this.sprRainy;	
		}

		return	null;
	}

	private	string	GetWeatherTitle(int _weather_id)
	{
		switch(_weather_id)
		{
		case 1:		return	"ui_weather_sunny";
		// ID 2 uses the "cloudy" keys, though its sprite field is sprWindy.
		case 2:		return	"ui_weather_cloudy";	
		case 3:		return	"ui_weather_rain";	
		}

		return	string.Empty;
	}

	private	string	GetWeatherBuffDesc(int _weather_id)
	{
		switch(_weather_id)
		{
		case 1:		return	"weather_sunny";
		case 2:		return	"weather_cloudy";	
		case 3:		return	"weather_rain";	
		}

		return	string.Empty;
	}
}
