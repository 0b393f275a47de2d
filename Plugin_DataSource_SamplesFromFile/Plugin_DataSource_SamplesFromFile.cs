/*
 * A data source that turns the lines of an ASCII text file into bit bursts. Setup reads all the
 * lines and must run before Reset or GetNextBurst, because both read FileLines. Reset rewinds the
 * counter and, when a seed is set, reseeds the generator. GetNextBurst is then called repeatedly
 * until it returns null. In random mode it returns SampleCount lines picked with replacement, and
 * in sequential mode it returns each line once, in file order.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using CodeChannelTester;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace Plugin_DataSource_SamplesFromFile
{
	public class Plugin_DataSource_SamplesFromFile : DataSource
	{
		//PLUGIN VARIABLES
		public string Filename;
		public string[] FileLines;
		public int[] SampleOrdering;
		public bool UseRandomSampling = true;
		public int SampleCount = 1024;
		public int CurrentSample = 0;
		public int? RNG_Seed = null;
		public System.Random RNG = new Random();
		//USER INTERFACE METHODS

		public override string Name { get { return "Samples from File"; } }
		public override string Description { get { return "Data stream produced from entries within a formatted file"; } }
		public override Version Version { get { return new Version(1, 0); } }
		public override bool Configurable { get { return true; } }
		public override bool Configured { get { return File.Exists(Filename); } }
		public override void Configure()
		{
			Configure conf = new Configure(this);
			conf.ShowDialog();
		}
		
		//PLUGIN ABSTRACT OVERRIDES

		public override void Setup()
		{
			FileLines = File.ReadAllLines(Filename, Encoding.ASCII);
		}
		public override void Reset()
		{
			CurrentSample = 0;
			if(RNG_Seed != null)
				RNG = new Random(RNG_Seed.Value);
			// This builds the identity ordering 0..n-1 and then swaps each position with a
			// randomly chosen one, so the array stays a permutation of the line indices.
			SampleOrdering = new int[FileLines.Length];
			for(int i = 0; i < FileLines.Length; i++)
				SampleOrdering[i] = i;
			for(int i = 0; i < FileLines.Length; i++)
			{
				int swap_target = RNG.Next(FileLines.Length);
				int tmp = SampleOrdering[swap_target];
				SampleOrdering[swap_target] = SampleOrdering[i];
				SampleOrdering[i] = tmp;
			}
		}

		public override BitArray  GetNextBurst()
		{
			// The counter is 1-based after this increment. With 3 lines in sequential mode, calls
			// 1–3 read indices 0–2 and call 4 returns null.
			CurrentSample++;

			//if randomly sampling
			//return a random sample from the file
			//as many times as the sample count

			if (UseRandomSampling && (CurrentSample > SampleCount || FileLines.Length == 0))
				return null;

			//if sampling the file in sequence
			//return each sample
			//once and only once

			if (!UseRandomSampling && CurrentSample > FileLines.Length)
				return null;

			int index;
			if (!UseRandomSampling)
				index = CurrentSample-1;
			else
				index = RNG.Next(FileLines.Length);
			string line = FileLines[index];
			// Each character becomes one byte, and BitArray takes the bits of each byte starting
			// with the least significant bit.
			byte[] line_bytes = Encoding.ASCII.GetBytes(line);
			BitArray result = new BitArray(line_bytes);
			return result;
		}
	}
}
