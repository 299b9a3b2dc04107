/*
 * Icon choices passed to IMessageDialogManager.Show; Error is the only value.
 */
namespace Shared.Client.Enums;

public enum MessageDialogIcon
{
    Error
}
