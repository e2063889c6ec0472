/*
 * An empty subclass of PopupWithCloseButton; it inherits all its behaviour unchanged.
 */
using UnityEngine;
using Seltalio.Common.UI;
using Debug = UnityEngine.Debug;
using Seltalio;

public class FrontScreenPopup : PopupWithCloseButton
{
}
