namespace GALDELIO.Core.Device.SyreDex {
  using System;


  [Serializable()]
  public class Limit {
    private byte myOption;
    private byte myChannel;
    private double myLimit1;
    private double myLimit2;
    private static string[] myChannelNames;

    /// <summary>
    /// Slots are indexed by channel number minus 2.
    /// </summary>
    static Limit() {
      string[] strArrays = new string[6];
      strArrays[0] = "Ch1";
      strArrays[1] = "Ch2";
      strArrays[2] = "Ch3";
      strArrays[3] = "Ch4";
      strArrays[4] = "Power 1";
      strArrays[5] = "Power 2";
      Limit.myChannelNames = strArrays;
    }

    public Limit()
      : this(0, 0, 0, 0) {
    }

    public Limit(byte theChannenl)
      : this(0, theChannenl, 0, 0) {
    }

    public Limit(byte theOption, byte theChannel, double theLimit1, double theLimit2) {
      this.myOption = theOption;
      this.myChannel = theChannel;
      this.myLimit1 = theLimit1;
      this.myLimit2 = theLimit2;
    }

    public byte Option {
      get {
        return this.myOption;
      }
      set {
        this.myOption = value;
      }
    }

    public byte Channel {
      get {
        return this.myChannel;
      }
      set {
        this.myChannel = value;
      }
    }

    public double Limit1 {
      get {
        return this.myLimit1;
      }
      set {
        this.myLimit1 = value;
      }
    }

    public double Limit2 {
      get {
        return this.myLimit2;
      }
      set {
        this.myLimit2 = value;
      }
    }

    private bool ValidateLimits(byte theType, double L1, double L2) {
      bool flag;
      if (theType == 3 && L1 >= L2) {
        flag = false;
      } else if (theType == 4 && L1 <= L2) {
        flag = false;
      } else {
        flag = true;
      }
      return flag;
    }

    public LimitInformation CheckValueIfLimitExceeded(byte theChannel, double theValue, DateTime theDate) {
      double myLimit1a;
      double myLimit2a;
      byte num;
      string str;
      byte num1;
      byte num2;
      byte index;
      // Option 0 returns the disabled notice with result 0 before the channel range is checked.
      if (this.myOption == 0) {
        return new LimitInformation((byte)(theChannel - 2), string.Format("{0} limit disabled at {1}", Limit.myChannelNames[theChannel - 2], theDate), 0);
      }
      if (theChannel < 2 || theChannel > 7) {
        throw new InvalidOperationException("Invalid Channel");
      }
      myLimit1a = this.Limit1;
      myLimit2a = this.Limit2;
      // Channels 2 to 7 map to name slots 0 to 5. For example, channel 6 gives "Power 1".
      index = (byte)(theChannel - 2);
      str = string.Format("{0} within limits at {1}", Limit.myChannelNames[theChannel - 2], theDate);
      num = 0;
      // Low three bits pick the limit mode and bits 3 to 5 the edge mode. For example, Option 18
      // gives limit mode 2 and edge mode 16.
      num1 = (byte)(this.Option & 7);
      num2 = (byte)(this.Option & 56);
      // Only the first matching branch applies, so this order decides which notice wins when a
      // limit rule and an edge rule both match. Result 2 marks a limit hit, 1 an edge hit and 0
      // neither.
      if (num1 == 2 && theValue > myLimit2a) {
        num = 2;
        str = string.Format("{0} exceeded limit {1} at {2} ({3})", Limit.myChannelNames[index], myLimit2a, theDate, theValue);
      } else if (num2 == 16 && theValue > myLimit1a) {
        num = 1;
        str = string.Format("{0} falling Edge at limit {1} at {2} ({3})", Limit.myChannelNames[index], myLimit1a, theDate, theValue);
      } else if (num1 == 1 && theValue < myLimit2a) {
        num = 2;
        str = string.Format("{0} exceeded limit {1} at {2} ({3})", Limit.myChannelNames[index], myLimit2a, theDate, theValue);
      } else if (num2 == 8 && theValue < myLimit1a) {
        num = 1;
        str = string.Format("{0} rising Edge at limit {1} at {2} ({3})", Limit.myChannelNames[index], myLimit1a, theDate, theValue);
      } else if (num1 == 3 && theValue > myLimit1a && theValue < myLimit2a) {
        num = 2;
        str = string.Format("{0} exceeded limit {1}-{2} at {3} ({4})", Limit.myChannelNames[index], myLimit2a, myLimit1a, theDate, theValue);
      } else if (num2 == 24 && theValue > myLimit1a && theValue < myLimit2a) {
        num = 1;
        str = string.Format("{0} Edge at limit {1}-{2} at {3} ({4})", Limit.myChannelNames[index], myLimit2a, myLimit1a, theDate, theValue);
      } else if (num1 == 4 && theValue < myLimit1a) {
        num = 2;
        str = string.Format("{0} exceeded limit {1} at {2} ({3})", Limit.myChannelNames[index], myLimit1a, theDate, theValue);
      } else if (num1 == 4 && theValue > myLimit2a) {
        num = 2;
        str = string.Format("{0} exceeded limit {1} at {2} ({3})", Limit.myChannelNames[index], myLimit2a, theDate, theValue);
      } else if (num2 == 32 && theValue < myLimit1a) {
        num = 1;
        str = string.Format("{0} exceeded limit {1} at {2} ({3})", Limit.myChannelNames[index], myLimit1a, theDate, theValue);
      } else if (num2 == 32 && theValue > myLimit2a) {
        num = 1;
        str = string.Format("{0} exceeded limit {1} at {2} ({3})", Limit.myChannelNames[index], myLimit2a, theDate, theValue);
      }
      return new LimitInformation(index, str, num);
    }
  }
}
