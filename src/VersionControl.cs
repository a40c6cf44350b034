/*
 * Static build identity: a free-to-play or premium switch, a display name and bundle identifier
 * for each, and a version string with its integer code.
 */
using System;

public class VersionControl
{
	public enum eVersion
	{
		F2P,
		Premium
	}

	public static VersionControl.eVersion Version;

	public static string F2PName = "Don't be slow!";
	public static string PremiumName = "Don't be slow! Premium";
	public static string F2PBundleID = "com.seltedor.donot.be.slow";
	public static string PremiumBundleID = "com.seltedor.donot.be.slow.premium";

	public static string VersionNumber = "1.0";
	public static int VersionCode = 1;
}
