/*
 * At start, passes the inspector's name, row lengths, prefab indices, row positions and prefabs to
 * setProperties, then builds the structure once.
 */
using UnityEngine;

namespace generator
{
    public class StructureGeneratorCustom : StructureGenerator
    {
        [SerializeField] private string name = "Structure";
        [SerializeField] private int[] len;
        [SerializeField] private int[] blockNum;
        [SerializeField] private Vector2Int [] rowsPos;
        [SerializeField] private GameObject[] blocks;

        private void Start()
        {
            setProperties(name, blocks, rowsPos, len, blockNum);
            buildStructure();
        }
    }
}
