/*
 * Repetition coding: encoding writes each input bit RepeatTimes times in a row before
 * SoftBurst.PolarEncode, and decoding cuts the burst into groups of RepeatTimes values, turning
 * each group into one bit by summing soft values or by majority vote over quantized bits. Both
 * settings come from the Configure dialog and must be the same for encoding and decoding a burst.
 */
using CodeChannelTester;
using System;
using System.Collections;
using System.Windows;

namespace Plugin_Code_Repetition
{
    public class Plugin_Code_Repetition : Code
    {
        public int RepeatTimes = 3;
        public bool SoftDecode = false;

        public override string Name { get { return "Repetition"; } }
        public override string Description { get { return "Data is sent in triplicate (or some n times in parallel)."; } }
        public override Version Version { get { return new Version(1, 0); } }
        public override bool Configurable { get { return true; } }
        public override bool Configured { get { return true; } }
        public override void Configure()
        {
            Configure config = new Configure(this);
            config.ShowDialog();
        }
        public override CodeChannelTester.SoftBurst EncodeBurst(BitArray inStream)
        {
            // With RepeatTimes 3, input 1,0 becomes 1,1,1,0,0,0, because bit i fills positions 3i
            // to 3i+2.
            BitArray outBuffer = new BitArray(inStream.Count * RepeatTimes);

            for(int i=0; i < inStream.Count; i++)
            {
                for (int j = 0; j < RepeatTimes; j++) 
                    outBuffer[i * RepeatTimes + j] = inStream[i];
            }

            return SoftBurst.PolarEncode(outBuffer);
        }
        public override BitArray DecodeBurst(SoftBurst inStream)
        {
            // A length not divisible by RepeatTimes can't be split into whole groups, so decoding
            // stops here.
            if (inStream.BurstData.Length % RepeatTimes != 0)
                throw new Exception("Something strange happened... data size mismatch in non-insertion/deletion channel.");

            BitArray outBuffer = new BitArray(inStream.BurstData.Length / RepeatTimes);

            if (SoftDecode)
            {
                for (int i = 0; i < outBuffer.Count; i++)
                {
                    double accum = 0;
                    for (int j = 0; j < RepeatTimes; j++)
                        accum += inStream.BurstData[i * RepeatTimes + j];
                    // The group's values are summed, and a sum of exactly zero decodes as true.
                    outBuffer[i] = accum >= 0;
                }
            }
            else
            {
                BitArray quantize = SoftBurst.QuantizeDecode(inStream);
                for (int i = 0; i < outBuffer.Count; i++)
                {
                    int OneCount = 0;
                    int ZeroCount = 0;

                    for (int j = 0; j < RepeatTimes; j++)
                    {
                        if(quantize[i*RepeatTimes + j]) OneCount++;
                        else ZeroCount++;
                    }

                    // A tie, which is possible only when RepeatTimes is even, decodes as true.
                    outBuffer[i] = OneCount >= ZeroCount;
                }
            }
            return outBuffer;
        }
    }
}
