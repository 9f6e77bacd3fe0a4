/*
 * What a suggestion list shown under a text box offers its owner: the chosen text, keyboard moves,
 * filling from the typed key, and a Selected event on a click.
 */
using System;

namespace Selvetix.PearlTodo.WinUI.Controls
{
    public interface IAutoPopup
    {
        string SelectStr { get; }
        void Next(int n);
        void ToHomeEnd(bool isHome);
        void BindData(string key);
        event EventHandler Selected;
    }
}
