/*
 * WPF message box behind IMessageDialogManager; it always shows OK with an error image, whatever
 * button and icon are passed.
 */
using Shared.Client.Enums;
using Shared.Client.Interfaces;
using System.Windows;

namespace Shared.Client.Wpf;

public class MessageDialogManager : IMessageDialogManager
{
    public void Show(string message, string title, MessageDialogButton button, MessageDialogIcon icon)
    {
        MessageBox.Show(message, title, MessageBoxButton.OK, MessageBoxImage.Error);
    }
}
