/*
 * Computes indicator series over double arrays. EMA and SMA are recursive smoothers that return
 * one value per input item. MIN, MAX, AVG, SUM, AAD and STD scan count items starting at offset
 * and return count − cycle + 1 values, one per full window, so result[0] covers data[offset ..
 * offset+cycle−1]. These windowed functions return an empty array when count is less than cycle.
 * AAD calls AVG with its own window arguments, so the two line up index for index. All methods are
 * static, share no state and allocate their own result.
 */
using System;
using System.Linq;

namespace Torvavan.Common
{
    /// <summary>
    /// 指标计算函数
    /// </summary>
    public class BasicFunction
    {
        /// <summary>
        /// 指数平滑移动平均线
        /// </summary>
        /// <param name="cycle"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static double[] EMA(int cycle, double[] data)
        {
            // An empty input gives an empty result. Otherwise the output has exactly one value per
            // input item, and cycle only sets the weights.
            if (data.Length == 0)
            {
                return new double[0];
            }

            double[] result = new double[data.Count()];

            // With M = cycle + 1 and weights 2 and cycle − 1, each step is val = (2·x +
            // (cycle−1)·val)/(cycle+1), a smoothing factor of 2/(cycle+1). The two weights sum to
            // M, so a constant series stays constant.
            int M = cycle + 1;

            int lastWeight = cycle - 1;

            int p = 0;
            int i = 0;
            // The first item seeds the recursion and is copied to result[0] unchanged; there is no
            // warm-up period.
            double val = data[0];
            result[p] = val;
            p++;
            i++;
            for (; i < data.Count(); i++)
            {
                // Example, cycle 3 (M 4, lastWeight 2): data 10, 14 gives result 10, then (28 +
                // 20)/4 = 12.
                val = (2* data[i] + lastWeight *val) / M;
                result[p] = val;
                p++;
            }

            return result;
        }

        /// <summary>
        /// 平滑移动平均线
        /// </summary>
        /// <param name="cycle"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static double[] SMA(int cycle, double[] data, int mParam = 1)
        {
            if (data.Length == 0)
            {
                return new double[0];
            }

            double[] result = new double[data.Count()];

            // The * 1.0 forces floating-point division; with int operands mParam/cycle would
            // truncate to 0. The weights mParam/cycle and (cycle − mParam)/cycle sum to 1.
            double mScale = mParam * 1.0 / cycle;

            double lastScale = (cycle - mParam) * 1.0 / cycle;

            int p = 0;
            int i = 0;
            // Seeded with the first item, as in EMA, so result has one value per input item.
            double val = data[i];
            result[p] = val;
            p++;
            i++;
            for (; i < data.Count(); i++)
            {
                // Example, cycle 3 and mParam 1: the weights are 1/3 and 2/3, so data 9, 12 gives
                // 9, then 4 + 6 = 10. With mParam 2 and a cycle one larger, this is the same
                // recursion EMA uses.
                val = mScale * data[i] + lastScale * val;
                result[p] = val;
                p++;
            }

            return result;

        }

        /// <summary>
        /// 最小值
        /// </summary>
        /// <param name="offset"></param>
        /// <param name="count"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static double[] MIN(int cycle, double[] data, int offset, int count)
        {
            // One result per full window inside data[offset .. offset+count−1]; for example, count
            // 5 and cycle 3 give 3 windows. The caller must keep offset + count within
            // data.Length, or the array access throws.
            int resultCount = count - cycle + 1;
            if (resultCount <= 0)
            {
                return new double[0];
            }

            double[] result = new double[resultCount];
            double minValue;


            for (int i = 0; i < resultCount; i++)
            {
                // Each window is rescanned in full, so the cost is resultCount × cycle
                // comparisons. result[i] is the minimum of data[offset+i .. offset+i+cycle−1].
                minValue = data[offset + i];
                for (int m = 0; m < cycle; m++)
                {
                    if (data[i + m + offset] < minValue)
                    {
                        minValue = data[i + m + offset];
                    }
                }
                result[i] = minValue;
            }

            return result;
        }

        /// <summary>
        /// 最大值
        /// </summary>
        /// <param name="offset"></param>
        /// <param name="count"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static double[] MAX(int cycle, double[] data, int offset, int count)
        {
            // Same window layout as MIN: result[i] is the maximum of data[offset+i ..
            // offset+i+cycle−1], recomputed from scratch for each window.
            int resultCount = count - cycle + 1;
            if (resultCount <= 0)
            {
                return new double[0];
            }

            double[] result = new double[resultCount];
            double maxValue;

            for (int i = 0; i < resultCount; i++)
            {
                maxValue = data[offset + i];
                for (int j = 0; j < cycle; j++)
                {
                    if (data[j + offset + i] > maxValue)
                    {
                        maxValue = data[j + offset + i];
                    }
                }

                result[i] = maxValue;
            }

            return result;
        }

        /// <summary>
        /// 最大值
        /// </summary>
        /// <param name="data1"></param>
        /// <param name="data2"></param>
        /// <param name="data3"></param>
        /// <returns></returns>
        public static double MAX(double data1, double data2, double data3)
        {
            // Only a strictly greater value replaces val, and any comparison with NaN is false. A
            // NaN in data2 or data3 is therefore ignored, while a NaN in data1 is returned.
            double val = data1;
            if (data2 > val)
            {
                val = data2;
            }
            if (data3 > val)
            {
                val = data3;
            }

            return val;
        }

        /// <summary>
        /// 平均值
        /// </summary>
        /// <param name="cycle"></param>
        /// <param name="data"></param>
        /// <param name="offset"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static double[] AVG(int cycle, double[] data, int offset, int count)
        {
            int resultCount = count - cycle + 1;
            if (resultCount <= 0)
            {
                return new double[0];
            }

            double[] result = new double[resultCount];

            int p = 0;

            int i = offset;

            double avg;
            double sum = 0;


            // The first loop sums the first window and leaves i at offset + cycle. The second loop
            // continues from that i, so the two loops must stay in this order and keep sharing i.
            for (int k = cycle + offset; i < k; i++)
            {
                sum += data[i];
            }

            avg = sum / cycle;

            result[p] = avg;
            p++;

            for (int k = count + offset; i < k; i++)
            {
                // Running sum: drop the item leaving the window and add the one entering. Example:
                // data 1, 2, 3, 4 with offset 0, count 4 and cycle 2 gives 1.5, then a sum of 5 →
                // 2.5, then 7 → 3.5. Rounding error in sum carries over the whole series rather
                // than being reset per window.
                sum = sum - data[i - cycle] + data[i];
                avg = sum / cycle;
                result[p] = avg;
                p++;
            }

            return result;
        }

        /// <summary>
        /// 求和
        /// </summary>
        /// <param name="cycle"></param>
        /// <param name="data"></param>
        /// <param name="offset"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static double[] SUM(int cycle, double[] data, int offset, int count)
        {
            int resultCount = count - cycle + 1;
            if (resultCount <= 0)
            {
                return new double[0];
            }

            double[] result = new double[resultCount];

            int position = 0;
            int start = offset;

            double sum = 0;


            // Same running-window scheme as AVG, without the division. start is shared by both
            // loops, and the first loop leaves it at offset + cycle.
            for (int k = offset + cycle; start < k; start++)
            {
                sum += data[start];
            }

            result[position] = sum;
            position++;

            for (int k = count + offset; start < k; start++)
            {
                sum = sum - data[start - cycle] + data[start];
                result[position] = sum;
                position++;
            }

            return result;
        }

        /// <summary>
        /// 绝对价差均值
        /// </summary>
        /// <param name="cycle"></param>
        /// <param name="data"></param>
        /// <param name="offset"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static double[] AAD(int cycle, double[] data, int offset, int count)
        {
            int resultCount = count - cycle + 1;
            if (resultCount <= 0)
            {
                return new double[0];
            }

            double[] result = new double[resultCount];

            // Called with the same cycle, offset and count, so avgD has resultCount entries and
            // avgD[i] is the mean of the window starting at data[offset + i].
            double[] avgD = AVG(cycle, data, offset, count);

            int p = 0;
            double s;
            double sum = 0;
            for (int i = 0; i < resultCount; i++)
            {
                for (int j = 0; j < cycle; j++)
                {
                    // Mean absolute deviation from that window's own mean. Example, cycle 2 on 1,
                    // 3: the mean is 2, and (|1−2| + |3−2|)/2 = 1.
                    sum += Math.Abs(data[i + j + offset] - avgD[i]);
                }

                s = sum / cycle;
                result[p] = s;
                p++;
                // sum is reused across windows, so it must be cleared here before the next window
                // starts.
                sum = 0;
            }

            return result;
        }

        /// <summary>
        /// 标准差
        /// </summary>
        /// <param name="cycle"></param>
        /// <param name="data"></param>
        /// <param name="offset"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static double[] STD(int cycle, double[] data, int offset, int count)
        {
            int resultCount = count - cycle + 1;
            if (resultCount <= 0)
            {
                return new double[0];
            }

            double[] result = new double[resultCount];

            // For cycle 1 or less nothing is computed, because the n − 1 divider would be zero.
            // The zero-filled array of resultCount values is returned instead.
            if (cycle > 1)
            {
                // Sample standard deviation from running sums: sqrt((n·Σx² − (Σx)²) / (n(n−1)))
                // with n = cycle.
                double divider = cycle * (cycle - 1);
                int p = 0;
                int i = offset;
                double std;
                double sumVal = 0;
                double sumSquare = 0;

                for (int k = offset + cycle; i < k; i++)
                {
                    sumVal += data[i];
                    sumSquare += data[i] * data[i];
                }

                // Rounding can push the numerator slightly below zero for near-constant windows,
                // so it is clamped at zero rather than giving NaN.
                std = Math.Sqrt(Math.Max(0, (cycle * sumSquare - sumVal * sumVal) / divider));
                // Example, cycle 2 on 2, 4: Σx is 6 and Σx² is 20, so (40 − 36)/2 = 2 and the
                // result is sqrt(2) ≈ 1.414.
                result[p] = std;
                p++;

                for (int k = offset + count; i < k; i++)
                {
                    // Both running sums slide the same way as in AVG, so each later window costs
                    // constant time.
                    sumVal = sumVal - (data[i - cycle]) + (data[i]);
                    sumSquare = sumSquare - (data[i - cycle] * data[i - cycle]) + (data[i] * data[i]);

                    std = Math.Sqrt(Math.Max(0, (cycle * sumSquare - sumVal * sumVal) / divider));
                    result[p] = std;
                    p++;
                }
            }

            return result;
        }
    }
}
