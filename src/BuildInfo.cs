/*
 * Constants naming this build's version, its bundle folder form and its build time.
 */
using UnityEngine;

public class BuildInfo
{
	public const string BundleVersion = "2.0.9";
	public const string BundlePath = "2_0_9";
	public const string BuildDate = "2017-11-23 11:38:47";
}
