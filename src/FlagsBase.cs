/*
 * Stores a fixed set of numbered on/off flags and offers set-style operations between two flag
 * sets: union, intersection, removal, subset and overlap tests, and exact equality. Each operation
 * walks the flags by index, so flag N in one instance lines up with flag N in the other. The copy
 * constructor gives an independent array of the same length. ToString lists the indices that are
 * set.
 */
using UnityEngine;

public class FlagsBase
{
    #region PROTECTED MEMBERS
    protected bool[] flags;
    #endregion

	#region CONSTRUCTORS/DESTRUCTORS
    public FlagsBase()
    {
        // A new instance holds 180 flags, numbered 0 to 179, all false.
        flags = new bool[180];
    }

    public FlagsBase(FlagsBase _copyFlags)
    {
        // A fresh array is allocated, so later changes to either instance do not affect the other.
        flags = new bool[_copyFlags.flags.Length];
        for (int i = 0; i < _copyFlags.flags.Length; i++)
        {
            this.flags[i] = _copyFlags.flags[i];
        }
    }
    #endregion

    #region FLAG MANIPULATION
    public void SetFlag(int _flagNum, bool _on)
    {
        flags[_flagNum] = _on;
    }

    public void CombineFlagsOr(FlagsBase _combineFlags)
    {
        // The loop length comes from the argument, so only indices present in _combineFlags are
        // merged into this set.
        for (int i = 0; i < _combineFlags.flags.Length; i++)
        {
            flags[i] = _combineFlags.flags[i] || flags[i];
        }
    }

    public void CombineFlagsAnd(FlagsBase _combineFlags)
    {
        for (int i = 0; i < _combineFlags.flags.Length; i++)
        {
            flags[i] = _combineFlags.flags[i] && flags[i];
        }
    }

    public void SwapFlags(int _flag1, int _flag2)
    {
        bool temp = flags[_flag1];
        flags[_flag1] = flags[_flag2];
        flags[_flag2] = temp;
    }

    /// <summary>
    /// Returns true when every flag set in the argument is also set here, meaning the argument is a
    /// subset. An argument with no flags set returns true.
    /// </summary>
    public bool CompareFlagsAnd(FlagsBase _compareFlags)
    {
        for (int i = 0; i < _compareFlags.flags.Length; i++)
        {
            if (_compareFlags.flags[i] == true && this.flags[i] == false)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Returns true as soon as one index is set in both instances. If the two sets have no set flag
    /// in common, the result is false.
    /// </summary>
    public bool CompareFlagsOr(FlagsBase _compareFlags)
    {
        for (int i = 0; i < _compareFlags.flags.Length; i++)
        {
            if (_compareFlags.flags[i] && this.flags[i])
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Clears each flag here that is set in the argument. Flags not set in the argument keep their
    /// values.
    /// </summary>
    public void RemoveFlags(FlagsBase _removeFlags)
    {
        for (int i = 0; i < _removeFlags.flags.Length; i++)
        {
            if (_removeFlags.flags[i] == true)
            {
                this.flags[i] = false;
            }
        }
    }

    public bool CompareFlags(FlagsBase _compareFlags)
    {
        // Unlike the other comparisons, this loop runs over this instance's length and reads the
        // argument at the same indices.
        for (int i = 0; i < this.flags.Length; i++)
        {
            if (_compareFlags.flags[i] != this.flags[i])
            {
                return false;
            }
        }

        return true;
    }

    public bool CheckFlag(int _flag)
    {
        // A negative index reports false instead of reaching the array access.
        if (_flag < 0)
        {
            return false;
        }

        return flags[_flag];
    }

    public void ClearFlags()
    {
        for (int i = 0; i < flags.Length; i++)
        {
            flags[i] = false;
        }
    }
    #endregion

    #region UTILITY
    /// <summary>
    /// Builds a comma-separated list of set indices. For example, with flags 3 and 7 set it returns
    /// "3,7", and with none set it returns an empty string.
    /// </summary>
    public override string ToString()
    {
        string output = string.Empty;
        for (int i = 0; i < flags.Length; i++)
        {
            if (!flags[i])
            {
                continue;
            }
            if (output.Length > 0)
            {
                output += ",";
            }

            output += i.ToString();
        }
        return output;
    }
    #endregion
}
