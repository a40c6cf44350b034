/*
 * Static helpers used across the game for geometry on the playing field, a recursive child search
 * by tag, parsing comma-separated number lists, enum reflection, clamping and weighted random
 * choice. The field helpers read the field size for the current map from GameConstants, indexed by
 * MapManager.Link.MapID. The parsing helpers split on the shared separator and hand the parts to
 * the array converters. The weighted-random helpers come in two forms: cumulative double tables in
 * TableValue lists, and plain integer weights.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Helper {
    /// <summary>
    /// The list separator for ReadDataFromStringToInt and ReadDataFromStringToFloat. The strings
    /// are split on it before any number is parsed, so a float written with ',' as its decimal mark
    /// would be read as two values.
    /// </summary>
    public static char separator = ',';

    /// <summary>
    /// Adds 360 only once, so it maps (-360, 0) into (0, 360). For example, -30 becomes 330 and
    /// -400 becomes -40. Values of 0 or more come back unchanged, even at 360 and above.
    /// </summary>
    public static float NormalizeAngle(float angle)
    {
        return angle < 0 ? angle + 360 : angle;
    }

    public static T FindComponentInChildWithTag<T>(Transform parent, string tag) where T : Component
    {
        GameObject obj = GetChildObjectWithTag(parent, tag);
        if(obj == null)
        {
            return null;
        }

        return obj.GetComponent<T>();
    }

    /// <summary>
    /// Depth-first search that tests each child's tag before descending into that child's subtree,
    /// so the first match in child order wins. The parent itself is never tested, and null comes
    /// back when no descendant matches.
    /// </summary>
    public static GameObject GetChildObjectWithTag(Transform parent, string _tag)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.tag == _tag)
            {
                return child.gameObject;
            }
            else if (child.childCount > 0)
            {
                GameObject go = GetChildObjectWithTag(child, _tag);
                if (go != null && go.tag == _tag)
                    return go;
            }
        }

        return null;
    }

    /// <summary>
    /// The field is treated as a rectangle centred on the origin, with its width along x and its
    /// height along z. The y value is passed through unchanged.
    /// </summary>
    public static Vector3 GetRandomPointOnGameField(float y = 0f)
    {
        return new Vector3(Random.Range(-(float)(GameConstants.fieldWidth[MapManager.Link.MapID] / 2), (float)(GameConstants.fieldWidth[MapManager.Link.MapID] / 2)), y, Random.Range(-(float)(GameConstants.fieldHeight[MapManager.Link.MapID] / 2), (float)(GameConstants.fieldHeight[MapManager.Link.MapID] / 2)));
    }

    /// <summary>
    /// Rejection sampling: it keeps drawing random unit directions on the XZ plane until the point
    /// 10 units ahead along that direction lies within half the field width and half the field
    /// height.
    /// </summary>
    public static Vector3 GetRandomDirection(Transform objTransfrom)
    {
        Vector3 dir = new Vector3();

        int safeCounter = 0;
        do
        {
            dir = new Vector3(Random.Range(-1f, 1f), 0, Random.Range(-1f, 1f)).normalized;
            safeCounter++;

            // After more than 150 rejected draws, it returns the unit direction from the object's
            // XZ position toward the origin instead, and logs an error.
            if(safeCounter > 150)
            {
                dir = Vector3.zero - new Vector3(objTransfrom.localPosition.x, 0f, objTransfrom.localPosition.z).normalized;
                safeCounter = 0;
                Debug.LogError("[!] Random direction more 150 calls");
                return dir;
            }
        }
        while (Mathf.Abs(objTransfrom.localPosition.x + dir.x * 10) > GameConstants.fieldWidth[MapManager.Link.MapID]/2
            || Mathf.Abs(objTransfrom.localPosition.z + dir.z * 10) > GameConstants.fieldHeight[MapManager.Link.MapID] / 2);


        safeCounter = 0;
        return dir;
    }

    /// <summary>
    /// Standard counter-clockwise 2D rotation by the given angle in degrees. Rotating (1, 0) by 90
    /// gives (0, 1).
    /// </summary>
    public static Vector2 RotateDirectionVector(Vector2 point, float angleDegrees)
    {
        angleDegrees *= Mathf.Deg2Rad;
        Vector2 direction;
        direction.x = point.x * Mathf.Cos(angleDegrees) - point.y * Mathf.Sin(angleDegrees);
        direction.y = point.x * Mathf.Sin(angleDegrees) + point.y * Mathf.Cos(angleDegrees);
        return direction;
    }

    /// <summary>
    /// The output array always has the input's length. Parsing stops at the first entry that is not
    /// an integer and returns false, leaving that entry and all later ones at 0.
    /// </summary>
    public static bool ConvertStringArrayToIntArray(string[] input, out int[] output)
    {
        output = new int[input.Length];
        try
        {
            for (int i = 0; i < input.Length; i++)
            {
                int curNumber = int.MinValue;
                if (int.TryParse(input[i], out curNumber))
                    output[i] = curNumber;
                else
                    return false;
            }

            return true;
        }
        catch
        {
            return false;
        }
    }

    public static bool ConvertStringArrayToFloatArray(string[] input, out float[] output)
    {
        output = new float[input.Length];
        try
        {
            for (int i = 0; i < input.Length; i++)
            {
                float curNumber = float.MinValue;
                // The data writes a decimal point ('.'), so it is read with the invariant culture,
                // whatever the device's culture. Values are split on ',' first.
                if (float.TryParse(input[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out curNumber))
                    output[i] = curNumber;
                else
                    return false;
            }

            return true;
        }
        catch
        {
            return false;
        }
    }

    public static Vector3 GenerateDirectionFromPosition(Vector3 startPosition, Vector3 endPosition)
    {
        return (endPosition - startPosition).normalized;
    }

    /// <summary>
    /// The success flag from the converter is ignored, so bad input yields a partly filled array
    /// rather than an error. "12,x,5" gives [12, 0, 0], and an empty string splits into one empty
    /// entry and gives [0].
    /// </summary>
    public static int[] ReadDataFromStringToInt(string stringData)
    {
        int[] _data;
        ConvertStringArrayToIntArray(stringData.Split(separator), out _data);
        return _data;
    }

    public static float[] ReadDataFromStringToFloat(string stringData)
    {
        float[] _data;
        ConvertStringArrayToFloatArray(stringData.Split(separator), out _data);
        return _data;
    }

    public static class EnumUtil
    {
        public static List<string> GetStringValues<T>()
        {
            List<string> outputList = new List<string>();
            foreach (var item in System.Enum.GetValues(typeof(T)))
            {
                outputList.Add(item.ToString());
            }

            return outputList;
        }

        /// <summary>
        /// Counts declared names, so two names that share one value are counted twice.
        /// </summary>
        public static int GetCountEnumElements<T>()
        {
            return System.Enum.GetNames(typeof(T)).Length;
        }

        /// <summary>
        /// Returns the enum's underlying numeric value, not its position in the declaration. The
        /// two agree only when the values run 0, 1, 2 and so on.
        /// </summary>
        public static int GetEnumElementIndex(System.Enum e)
        {
            return System.Convert.ToInt32(e);
        }

        /// <summary>
        /// System.Enum.Parse is case-sensitive here and throws ArgumentException for a name the
        /// enum does not define.
        /// </summary>
        public static T GetElementFromString<T>(string value)
        {
            return (T)(System.Enum.Parse(typeof(T), value));
        }
    }

    public static class Validation
    {
        /// <summary>
        /// Clamps the value into 0..arraysize-1. For example, with arraysize 4, -2 gives 0 and 7
        /// gives 3. When arraysize is 0, a non-negative value gives -1.
        /// </summary>
        public static int ValidateValue(int value, int arraysize)
        {
            int cur = value;
            if (value < 0)
                cur = 0;

            if (value >= arraysize)
                cur = arraysize - 1;

            return cur;
        }
    }

    public static class RandomDistrib
    {
        /// <summary>
        /// Rewrites the list in place as a cumulative distribution and returns the same list.
        /// Weights 1, 1, 2 (sum 4) become 0.25, 0.5 and 1. The last entry is forced to 1 so
        /// rounding cannot leave the top of the range uncovered. An empty list throws at
        /// chances[0].
        /// </summary>
        public static List<TableValue> NormalizeChanceValue(List<TableValue> chances)
        {
            double norm = Sum(chances);
            chances[0].value /= norm;
            for (int i = 1; i < chances.Count; i++)
                chances[i].value = (chances[i].value / norm) + chances[i - 1].value;

            chances[chances.Count - 1].value = 1;

            return chances;
        }

        /// <summary>
        /// Expects a table already made cumulative by NormalizeChanceValue. It returns the first
        /// index whose value exceeds the roll, so with 0.25, 0.5, 1 a roll of 0.3 picks index 1. If
        /// no value exceeds the roll, it falls back to index 0.
        /// </summary>
        public static int GetRNDIndex(List<TableValue> chances)
        {
            double rand = Random.Range(0f, 1f); //системный Random давал одинаковые значения
            for (int i = 0; i < chances.Count; i++)
            {
                if (chances[i].value > rand)
                    return i;
            }

            return 0;
        }

        private static double Sum(List<TableValue> chances)
        {
            double norm = 0;
            foreach (TableValue tableValue in chances)
            {
                norm += tableValue.value;
            }

            return norm;
        }

        public static int GetRandomElementIndex(List<int> chances)
        {
            int curIndex = 0;
            int maxValue = 0;
            foreach (int chance in chances)
            {
                maxValue += chance;
            }

            // The integer overload excludes the max, so the roll is 1..total. For chances 2 and 3,
            // rolls 1–2 give index 0 and rolls 3–5 give index 1.
            int chanceResult = Random.Range(1, maxValue + 1);
            // Subtracts each weight from the roll until the roll drops to 0 or below, leaving
            // curIndex one past the chosen entry. For chances 2, 3 with roll 4: 4 - 2 = 2, then 2
            // - 3 = -1, so curIndex is 2 and the result is 1. Zero weights are never chosen. An
            // empty list returns -1.
            for (; chanceResult > 0 && curIndex < chances.Count; chanceResult -= chances[curIndex], curIndex++) { }
            return curIndex - 1;
        }
    }

    public static class ListHelp
    {
        public static void ShowDebugMessageFromList<T>(List<T> list)
        {
            foreach (T item in list)
            {
                Debug.Log(item);
            }
        }

        /// <summary>
        /// Compares with Equals, so custom types match on value only if they override it.
        /// </summary>
        public static bool IsHasElementInList<T>(List<T> list, T obj)
        {
            if (list.Count < 1)
                return false;

            foreach (var item in list)
            {
                if(item.Equals(obj))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
