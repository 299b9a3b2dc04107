/*
 * Pairs an item with an observable selection flag. The constructor sets the field directly, so it
 * raises no change notification.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Shared.Common;

public partial class SelectableItem<T> : ObservableObject
{
    [ObservableProperty]
    private bool isSelected;

    public SelectableItem(T item, bool isSelected)
    {
        Item = item;
        this.isSelected = isSelected;
    }

    public T Item { get; }
}
