// Stand-in for Unity's UnityEngine.LayerMask (outside code, not rebuilt): a layer bit mask and the project's fixed layer names.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A bit mask of layers, and the name table of the project's layers: Unity's built-in Default 0,
    /// TransparentFX 1, Ignore Raycast 2, Water 4, UI 5, then the game's own from 8 on.
    /// </summary>
    [Serializable]
    public struct LayerMask
    {
        private static readonly string[] s_Names = BuildNames();

        private int m_Mask;

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask;
            mask.m_Mask = intVal;
            return mask;
        }

        /// <summary>The layer index of a name, or -1 for a name that is not a layer.</summary>
        public static int NameToLayer(string layerName)
        {
            if (layerName == null)
            {
                return -1;
            }
            return Array.IndexOf(s_Names, layerName);
        }

        private static string[] BuildNames()
        {
            string[] names = new string[32];
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            names[8] = "Player";
            names[9] = "Floor";
            names[10] = "Die";
            names[11] = "Win";
            return names;
        }
    }
}
