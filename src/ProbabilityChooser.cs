/*
 * Picks one entry from the base Chooser's list, favouring earlier entries through a square-root
 * mapping of a random number. Entries that are Types are instantiated before being returned.
 * Without repeats, the chosen entry is removed and the range shrinks.
 */
using UnityEngine;
using System;
using System.Reflection;

public class ProbabilityChooser : Chooser
{
    public ProbabilityChooser(object[] _choices, bool _choiceRepeats, RandomType _randomType) :
        base(_choices, _choiceRepeats, _randomType)
    {
    }

    public ProbabilityChooser(System.Type[] _choices, bool _choiceRepeats, RandomType _randomType) :
        base(_choices, _choiceRepeats, _randomType)
    {
    }

    public ProbabilityChooser(System.Type[] _choices, int _chooseRange, bool _choiceRepeats, RandomType _randomType) :
        base(_choices, _chooseRange, _choiceRepeats, _randomType)
    {
    }

    public override object MakeChoice()
    {
        if (this.Count > 0)
        {
            // A range of zero or less means the whole list is eligible.
            if (chooseRange <= 0)
            {
                chooseRange = choices.Count;
            }

            object retval;
            // For example, with chooseRange 3 a value in [0,9) is taken. Its truncated square root
            // is 0, 1 or 2 over spans of width 1, 3 and 5. After reversal these map to idx 2, 1
            // and 0, so idx 0 is drawn with weight 5/9.
            float range = this.chooseRange * this.chooseRange;
            float probabilityNumber = Recipe.Range(0f, range, this.randomType);
            int idx = (int)System.Math.Truncate(System.Math.Sqrt(probabilityNumber));
            idx = this.chooseRange - idx - 1;

            if (this.arrayType == typeof(System.Type))
            {
                System.Type t = (System.Type)choices[idx];
                ConstructorInfo[] constructors = t.GetConstructors();
                // A Type choice is built with its first public constructor and no arguments.
                retval = constructors[0].Invoke(new object[] { });
            }
            else
            {
                retval = choices[idx];
            }

            if (!this.choiceRepeats)
            {
                // The range and the list shrink together so the removed entry cannot be picked
                // again.
                chooseRange--;
                this.choices.RemoveAt(idx);
            }

            return retval;
        }

        return null;
    }
}
