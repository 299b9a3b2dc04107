/*
 * Button choices passed to IMessageDialogManager.Show; Ok is the only value.
 */
namespace Shared.Client.Enums;

public enum MessageDialogButton
{
    Ok
}
