/*
 * Static build identifiers: a three-part version, a bundle code and a resource label.
 */
using System;

public class Version {
	public static string buildTime = "150806 17-26";
	public static int version1 = 2;
	public static int version2 = 1;
	public static int version3 = 5;
	public static int bundleVerCode = 40;
	public static string resVersion = "v000";
}
