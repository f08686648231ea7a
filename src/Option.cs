/*
 * Describes one menu entry: a plain label, an on/off flag, a choice from a list of strings, or a
 * bounded integer or float. Each kind keeps its value in its own fields, and the flag is stored as
 * the On bit of the flag mask. Limit clamps the value to its range, and ValueString formats it for
 * display. StoreChange records a snapshot that HasChanged later compares against, so StoreChange
 * must run first for changes to be detected.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace SelteRa
{
    public class Option
    {
        public enum Types
        {
            None,
            Flag,
            Index,
            VarInt,
            VarFloat,
        }
        /// <summary>
        /// Bit values that combine. On carries a Flag option's value and IntOff makes a zero
        /// integer display as Off; the other bits are not interpreted within this class.
        /// </summary>
        [Flags]
        public enum FlagMasks
        {
            None = 0,
            On = 1,
            Grey = 2,
            GreyHighlight = 4,
            Disabled = 8,
            Invisible = 16,
            Graphic = 32,
            IntOff = 64,
        }
        string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        Types type;
        public Types Type
        {
            get { return type; }
            set { type = value; }
        }
        FlagMasks flagMask;
        public FlagMasks FlagMask
        {
            get { return flagMask; }
            set { flagMask = value; }
        }
        int index;
        public int Index
        {
            get { return index; }
            set { index = value; }
        }
        string[] indexStrings;
        public string[] IndexStrings
        {
            get { return indexStrings; }
            set { indexStrings = value; }
        }
        int varInt;
        public int VarInt
        {
            get { return varInt; }
            set { varInt = value; }
        }
        int varIntMin;
        public int VarIntMin
        {
            get { return varIntMin; }
            set { varIntMin = value; }
        }
        int varIntMax;
        public int VarIntMax
        {
            get { return varIntMax; }
            set { varIntMax = value; }
        }
        int varIntStep;
        public int VarIntStep
        {
            get { return varIntStep; }
            set { varIntStep = value; }
        }
        float varFloat;
        public float VarFloat
        {
            get { return varFloat; }
            set { varFloat = value; }
        }
        float varFloatMin;
        public float VarFloatMin
        {
            get { return varFloatMin; }
            set { varFloatMin = value; }
        }
        float varFloatMax;
        public float VarFloatMax
        {
            get { return varFloatMax; }
            set { varFloatMax = value; }
        }
        float varFloatStep;
        public float VarFloatStep
        {
            get { return varFloatStep; }
            set { varFloatStep = value; }
        }
        /// <summary>
        /// A numeric format string such as "N2", built from the step text in the float constructor.
        /// </summary>
        string varFloatDecimalPlaces;
        public string VarFloatDecimalPlaces
        {
            get { return varFloatDecimalPlaces; }
            set { varFloatDecimalPlaces = value; }
        }

        /// <summary>
        /// Snapshot values taken by StoreChange, one per option kind.
        /// </summary>
        bool changeOn;
        int changeIndex;
        int changeVarInt;
        /// <summary>
        /// Until StoreChange runs, a float option compares against 100000, so HasChanged reports a
        /// change for any other value.
        /// </summary>
        float changeVarFloat = 100000f;

        public Option(string name)
        {
            type = Types.None;
            this.name = name;
            flagMask = FlagMasks.None;
        }
        public Option(string name, bool flag)
        {
            type = Types.Flag;
            this.name = name;
            flagMask = flag ? FlagMasks.On : FlagMasks.None;
        }
        public Option(string name, int index, string[] indexStrings)
        {
            type = Types.Index;
            this.name = name;
            this.index = index;
            this.indexStrings = indexStrings;
            flagMask = FlagMasks.None;
        }
        public Option(string name, int value, int min, int max)
        {
            type = Types.VarInt;
            this.name = name;
            varInt = value;
            varIntMin = min;
            varIntMax = max;
            // This overload always steps by 1; the next overload takes other increments.
            varIntStep = 1;
            flagMask = FlagMasks.None;
        }
        public Option(string name, int value, int min, int max, int step)
        {
            type = Types.VarInt;
            this.name = name;
            varInt = value;
            varIntMin = min;
            varIntMax = max;
            varIntStep = step;
            flagMask = FlagMasks.None;
        }
        /// <summary>
        /// The step arrives as text so its decimal places can set the display precision. For
        /// example, if Helper.CountDecimalPlaces returns 2 for "0.25", the step is 0.25 and the
        /// format is "N2".
        /// </summary>
        public Option(string name, float value, float min, float max, string step)
        {
            type = Types.VarFloat;
            this.name = name;
            varFloat = value;
            varFloatMin = min;
            varFloatMax = max;
            varFloatStep = Helper.ToFloat(step);
            varFloatDecimalPlaces = "N" + Helper.CountDecimalPlaces(step);
            flagMask = FlagMasks.None;
        }
        /// <summary>
        /// Clamps only Index, VarInt and VarFloat options; Flag and None options are left as they
        /// are.
        /// </summary>
        public void Limit()
        {
            if (type == Types.Index)
            {
                // With a null list the upper bound is 0, so the index collapses to 0; otherwise it
                // stays within the list.
                index = Helper.Limit(index, 0, indexStrings == null ? 0 : indexStrings.Length - 1);
            }
            else if (type == Types.VarInt)
            {
                varInt = Helper.Limit(varInt, varIntMin, varIntMax);
            }
            else if (type == Types.VarFloat)
            {
                varFloat = Helper.Limit(varFloat, varFloatMin, varFloatMax);
            }
        }
        /// <summary>
        /// An Index option reads indexStrings[index] directly, so the index must already be in
        /// range. A None option yields an empty string.
        /// </summary>
        public string ValueString()
        {
            string valueString;
            if (type == Types.Flag)
            {
                valueString = (flagMask & FlagMasks.On) != 0 ? "On" : "Off";
            }
            else if (type == Types.Index)
            {
                valueString = indexStrings[index];
            }
            else if (type == Types.VarInt)
            {
                if (varInt == 0)
                {
                    // Only zero is shown as Off, and only when IntOff is set: a value of 0 with
                    // IntOff shows "Off", and without it shows "0".
                    valueString = (flagMask & FlagMasks.IntOff) != 0 ? "Off" : Helper.ToString(varInt);
                }
                else
                {
                    valueString = Helper.ToString(varInt);
                }
            }
            else if (type == Types.VarFloat)
            {
                valueString = Helper.ToString(varFloat, varFloatDecimalPlaces);
            }
            else
            {
                valueString = "";
            }
            return valueString;
        }
        public void StoreChange()
        {
            if (type == Types.Flag)
            {
                // Only the On bit is recorded, so changes to the other flag bits do not count as a
                // change.
                changeOn = ((flagMask & FlagMasks.On) != 0);
            }
            else if (type == Types.Index)
            {
                changeIndex = index;
            }
            else if (type == Types.VarInt)
            {
                changeVarInt = varInt;
            }
            else if (type == Types.VarFloat)
            {
                changeVarFloat = varFloat;
            }
        }
        /// <summary>
        /// Compares only the field for this option's kind against its snapshot; None options never
        /// report a change.
        /// </summary>
        public bool HasChanged()
        {
            if (type == Types.Flag)
            {
                return !(changeOn == ((flagMask & FlagMasks.On) != 0));
            }
            else if (type == Types.Index)
            {
                return !(changeIndex == index);
            }
            else if (type == Types.VarInt)
            {
                return !(changeVarInt == varInt);
            }
            else if (type == Types.VarFloat)
            {
                return !(changeVarFloat == varFloat);
            }
            return false;
        }
    }
}
