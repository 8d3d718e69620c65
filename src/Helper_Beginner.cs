using UnityEngine;

/// <summary>
/// An empty class that declares no fields or methods of its own.
/// </summary>
public class Helper_Beginner
{
}
