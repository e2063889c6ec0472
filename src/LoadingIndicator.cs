/*
 * Static wrappers that start and stop the native activity indicator through Handheld.
 */
using UnityEngine;

public static class LoadingIndicator {
	
	public static void Show() {
	    Handheld.StartActivityIndicator();		
	}
	
	public static void Hide() {
	    Handheld.StopActivityIndicator();
	}
}
