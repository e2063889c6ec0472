/*
 * Plain holder for an error message with Facebook ID, device and system details.
 */
using UnityEngine;

public class ErrorParameters
{

	public ErrorParameters(){}

	public string message { get; set; }
	public string facebookID { get; set; }
	public string device { get; set; }
	public string operatingSystem { get; set; }
}
