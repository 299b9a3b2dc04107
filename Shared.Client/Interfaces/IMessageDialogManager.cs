/*
 * Abstraction for showing a message to the user; MessageDialogManager implements it in WPF.
 */
using Shared.Client.Enums;

namespace Shared.Client.Interfaces;

public interface IMessageDialogManager
{
    void Show(string message, string title, MessageDialogButton button, MessageDialogIcon icon);
}
