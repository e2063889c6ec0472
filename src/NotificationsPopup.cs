/// <summary>
/// Yes/no popup that adds nothing to the confirmation popup it extends.
/// </summary>
public class NotificationsPopup : ConfirmationPopup
{
}
