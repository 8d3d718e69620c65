/*
 * Reduces a width and height to a whole-number aspect ratio. It finds the smallest multiplier i
 * for which x/y times i, rounded to two decimals, is a whole number, and returns that value paired
 * with i. The Vector2 overloads do the same from a vector, and the debug overloads also log the
 * result.
 */
using UnityEngine;

public static class AspectRatio 
{
	public static Vector2 GetAspectRatio(int x, int y)
	{
		float n = (float)x/(float)y;
		
		int i =0;
		
		while(true)
		{
			i++;
			
			
			// Worked example: for 1920x1080, n is about 1.7778. For i from 1 to 8 the product
			// rounds to a value with a fraction, such as 3.56 or 14.22. At i=9 it gives 16.00,
			// which equals 16, so the method returns (16, 9).
			if(System.Math.Round(n*i, 2) == Mathf.RoundToInt(n*i))
			{
				break;
			}
		}
		
		
		return new Vector2((float)System.Math.Round(n*i, 2),(float)i);
		
		
	}
	
	public static Vector2 GetAspectRatio(Vector2 xy)
	{
		float n = xy.x/xy.y;
		
		int i =0;
		
		while(true)
		{
			i++;
		
			
			if(System.Math.Round(n*i, 2) == Mathf.RoundToInt(n*i))
			{
				break;
			}
		}
		
		
		return new Vector2((float)System.Math.Round(n*i, 2),(float)i);
		
		
	}
	
	public static Vector2 GetAspectRatio(int x, int y, bool debug)
	{
		float n = (float)x/(float)y;
		
		int i =0;
		
		while(true)
		{
			i++;
			
			
			if(System.Math.Round(n*i, 2) == Mathf.RoundToInt(n*i))
			{
				break;
			}
		}
		if(debug == true)
		{
			Debug.Log ("Aspect ratio is " +(n*i) + ":" + i + " (Resolution: " + x + "x" + y + ")");
		}
		
		return new Vector2((float)System.Math.Round(n*i, 2),(float)i);
		
		
	}
	
	public static Vector2 GetAspectRatio(Vector2 xy, bool debug)
	{
		float n = xy.x/xy.y;
		
		int i =0;
		
		while(true)
		{
			i++;
			
			
			if(System.Math.Round(n*i, 2) == Mathf.RoundToInt(n*i))
			{
				break;
			}
		}
		
		if(debug == true)
		{
			Debug.Log ("Aspect ratio is " +(n*i) + ":" + i + " (Resolution: " + xy.x + "x" + xy.y + ")");
		}
		
		return new Vector2((float)System.Math.Round(n*i, 2),(float)i);
		
		
	}
	
	
}
