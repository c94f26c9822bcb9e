using System;
using System.Collections.Generic;

/// <summary>
/// All the puzzles, as the inspector holds them on the GameManager.
/// </summary>
[Serializable]
public class Data
{
    public List<Category> categories;
}
