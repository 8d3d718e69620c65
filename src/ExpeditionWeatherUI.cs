/*
 * Shows the weather for an ID from 1 to 3: a sprite, a localized title tinted from
 * titelTextColors, and a localized effect description. Any other ID gives no sprite and looks up
 * empty keys.
 */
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

	private Sprite	GetWeatherSprite(int _weather_id)
	{
		switch(_weather_id)
		{
		case 1:		return	this.sprSunny;	
		case 2:		return	this.sprWindy;	
		case 3:		return	this.sprRainy;	
		}

		// Unknown IDs clear the image's sprite.
		return	null;
	}

	private	string	GetWeatherTitle(int _weather_id)
	{
		switch(_weather_id)
		{
		case 1:		return	"ui_weather_sunny";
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

	/// <summary>
	/// 날씨 그림, 이름(날씨 ID의 색), 효과 설명.
	/// </summary>
	public void	Init(int _weather_id)
	{
		if(null != this.weatherImage)
			this.weatherImage.sprite	= this.GetWeatherSprite(_weather_id);

		if(null != this.weatherTitle)
		{
			this.weatherTitle.text	= LocalizeMgr.GetLocalizeString(this.GetWeatherTitle(_weather_id));
			// Colours are indexed by weather ID minus one, so ID 2 uses titelTextColors[1];
			// out-of-range IDs keep the current colour.
			if(null != this.titelTextColors && 0 < _weather_id && _weather_id <= this.titelTextColors.Length)
				this.weatherTitle.color	= this.titelTextColors[_weather_id - 1];
		}

		if(null != this.weatherBuffDesc)
			this.weatherBuffDesc.text	= LocalizeMgr.GetLocalizeString(this.GetWeatherBuffDesc(_weather_id));
	}
}
