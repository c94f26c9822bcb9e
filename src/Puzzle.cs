/*
 * One puzzle's data: category and index, part count, background, and part lists for tray and
 * table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Puzzle
{
    public PuzzleCategory categoryEnum;
    public int index;
    public int numOfPuzzleParts;
    public Sprite background;
    public List<puzzlePart> puzzlePartsInScrollView;
    public List<puzzlePart> puzzlePartsOnTable;
    public bool Videounlocked;
}
