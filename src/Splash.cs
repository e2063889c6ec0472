/*
 * Declares a splash screen type that adds nothing to UIController.UiSplash.
 */
using global::System;
using global::System.Collections;
using UnityEngine;

public class Splash : global::UIController.UiSplash
{
}
