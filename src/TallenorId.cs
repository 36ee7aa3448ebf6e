/*
 * Wraps an optional unsigned id in which null means "no id". The protected constructors turn int,
 * long, uint and uint? inputs into that form. Derived types can parse strings through
 * uintNullableFromstr, and implicit conversions move between TallenorId and uint or uint?. valid()
 * is true only when a value is present.
 */
using System;

public class TallenorId
{
	#region Fields
	protected uint? pId;

	public static readonly uint? noID = null;
	#endregion

	#region Constructors
    protected TallenorId()
    {
        pId = noID;
    }
    protected TallenorId(uint? val)
    {
		pId = (val == null) ? noID : val;
	}
    protected TallenorId(uint val)
    {
        pId = val;
    }
    /// <summary>
    /// A negative int gives no id; for example, -1 yields null, so valid() returns false.
    /// </summary>
    protected TallenorId(int val)
    {
        if(val >= 0)
		{
            pId = (uint)val;
        }
		else
		{
            pId = null;
        }
	}
	/// <summary>
	/// Values above UInt32.MaxValue are clamped to it; for example, 5000000000 becomes 4294967295.
	/// </summary>
	protected TallenorId(long val)
    {
        if (val <= UInt32.MaxValue)
		{
            pId = (uint)val;
        }
		else
		{
            pId = UInt32.MaxValue;
        }
	}
	#endregion
	
	#region Public methods
	public bool valid()
	{
		return (pId != null && pId != noID);
	}
	#endregion

	#region Public properties
	public uint? value
	{
		get { return pId; }
	}
	#endregion

    #region Protected methods
    /// <summary>
    /// Null, out-of-range or non-numeric text is caught here rather than thrown. Each case logs the
    /// exception message together with the input string, then returns null, so the caller gets an
    /// invalid id.
    /// </summary>
    protected static uint? uintNullableFromstr(string str)
    {
        try
        {
            return UInt32.Parse(str);
        }
        catch (ArgumentNullException argumentNullException)
        {
            Debugger.Log("[TallenorId - fromString] Exception Handled : " + argumentNullException.Message + " - str : " + str);
            return null;
        }
        catch (OverflowException overflowException)
        {
            Debugger.Log("[TallenorId - fromString] Exception Handled : " + overflowException.Message + " - str : " + str);
            return null;
        }
        catch (FormatException formatException)
        {
            Debugger.Log("[TallenorId - fromString] Exception Handled : " + formatException.Message + " - str : " + str);
            return null;
        }
    }
    #endregion

    #region ToString method
    public override string ToString()
    {
        return pId.ToString();
    }
    #endregion

    #region Implicit operator TallenorId
    public static implicit operator TallenorId(uint val)
	{
		return new TallenorId(val);
	}
    public static implicit operator TallenorId(uint? val)
    {
        return new TallenorId(val);
    }
    public static implicit operator uint?(TallenorId id)
	{
		return id.pId;
	}	
	#endregion
}
