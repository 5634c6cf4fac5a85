using UnityEngine;

namespace generator
{
    public interface TerrainGenerator
    {
        // Purpose: Refreshes the entire terrain.
        // It may destroy all existing terrain and add new ones.
        // Usage: Call this function when switching scenes.
        void refresh();

        // Purpose: Frame-by-frame update of terrain generation.
        void update();
    }
}
