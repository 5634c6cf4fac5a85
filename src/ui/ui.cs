using UnityEngine;

namespace ui
{
    public interface Menu
    {
        // Moves cursor up/down.
        // Bool up;  true = Move cursor up 1, false = move cursor down 1.
        void changeSelected(bool up = false);

        // Presses the button that is currently selected.
        void enterSelected();
    }

    public interface ProgressBar
    {
        // Updates the bar.
        void updateBar();
    }
}
