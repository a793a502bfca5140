using System;
using UnityEngine;

/// <summary>
/// Colour schemes for a car; Colorization paints with one of them.
/// </summary>
[Serializable]
public class ColorSchemeList
{
    [Serializable]
    public class ColorScheme
    {
        /// <summary>
        /// One colour for each of Colorization's renderers, in the same order.
        /// </summary>
        public Color[] Colors;
    }

    public ColorScheme[] Schemes;
}
