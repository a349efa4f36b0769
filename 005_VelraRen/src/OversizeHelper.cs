/*
 * Splits a decimal oversize number into four digits and range-checks each position.
 * TryParseOversize fills the array from the least significant digit backwards, leaving the
 * remaining quotient in position 0. It then returns CheckOversize's verdict and error text.
 */
namespace FenviTo
{
    internal static class OversizeHelper
    {
        internal static bool TryParseOversize(int value, out int[] res, out string error)
        {
            if (value >= 10000) error = "Oversize contains more than 4 digits";
            if (value < 0) error = "Oversize have negative value";
            res = new int[4];
            // Example: 1234 gives [1, 2, 3, 4], which passes. 12345 leaves 12 in position 0 and
            // fails the 0-6 check.
            int T = value;
            int i = 3;
            while (i > 0)
            {
                res[i] = T%10;
                T /= 10;
                i--;
            }
            res[0] = T;
            return CheckOversize(res, out error);
        }

        internal static bool CheckOversize(int[] arr, out string error)
        {
            error = string.Empty;
            bool result = false;
            // Positions are tested in order and the chain stops at the first failure, so only one
            // error message is reported.
            if (arr[0] < 0 || arr[0] > 6) error = "Lower out of range, valid value 0-6";
            else
                if (arr[1] < 0 || arr[1] > 6) error = "Side out of range, valid value 0-6";
                else
                    if (arr[2] < 0 || arr[2] > 3) error = "Upper out of range, valid value 0-3";
                    else
                        if (arr[3] < 0 || arr[3] > 8) error = "Oversize out of range, valid value 0-8";
                        else result = true;
            return result;
        }
    }
}
