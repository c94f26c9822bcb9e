/*
 * A named category and its puzzles, addressed by list index.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class Category
{
    public string name;
    public List<Puzzle> puzzleStories;
}
