/*
 * Shared state for one sequence run: the index to jump to next and the indexes already played, in
 * the order they were added.
 */
using System.Collections.Generic;

public class SequenceJumper
{
    public int indexToJumpTo;

    public List<int> indexesPlayed = new List<int>();

    internal void AddSequencePlayed(int indexPlayed)
    {
        indexesPlayed.Add(indexPlayed);
    }
}
