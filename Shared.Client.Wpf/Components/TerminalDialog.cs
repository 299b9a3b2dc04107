/*
 * Empty WPF Window subclass that the terminal dialogs here derive from.
 */
using System.Windows;

namespace Shared.Wpf.Components;

public class TerminalDialog : Window
{
}
