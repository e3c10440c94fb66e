/*
 * Orders players by descending score, so sorting with it puts the highest scorer first.
 */
using System.Collections.Generic;

class CompInv<T> : IComparer<T> where T :  Player
{
    public int Compare(T x, T y)
    {
        if (x.score < y.score)
        {
            return 1;
        }
        else if (x.score > y.score)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }
}
