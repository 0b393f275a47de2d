using System;
using System.Linq;
using CodeChannelTester;
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace Plugin_DataSource_Exhaustive {
  public class Plugin_DataSource_Exhaustive : DataSource {

    public override string Name {
      get { return "All Values of Length n"; }
    }

    public override string Description {
      get { return "Data stream produced from all possible bit arrays withing a length range."; }
    }

    public override Version Version {
      get { return new Version(1, 0); }
    }

    public override bool Configurable {
      get { return true; }
    }

    public override bool Configured {
      get { return true; }
    }

    public override void Configure() {
      Configure conf = new Configure(this);
      conf.ShowDialog();
    }

    public int Alignment = 2;
    public int LengthMin = 6;
    public int LengthMax = 8;

    BitArray LastBurst = null;

    public override void Reset() {
      LastBurst = null;
    }

    public override BitArray GetNextBurst() {
      if (LastBurst == null) {
        LastBurst = new BitArray(LengthMin);
        return LastBurst;
      } else {
        bool c = true;
        for (int i = LastBurst.Count - 1; i >= 0; i--) {
          bool d = LastBurst[i];
          LastBurst[i] ^= c;
          c &= d;
        }
        if (c) {
          int l = LastBurst.Count + Alignment;
          if (l <= LengthMax) LastBurst = new BitArray(l); else LastBurst = null;
        }
        if (LastBurst == null) return null;
        else return (BitArray)LastBurst.Clone();
      }
    }
  }
}
