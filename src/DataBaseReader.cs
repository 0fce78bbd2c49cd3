/*
 * Loads pipe-delimited text tables from Unity's Resources folder into data containers, one reader
 * per table. Each subclass's Read or ReadClient first calls Format on the container, then loads
 * the TextAsset. It normalizes the text and splits it into lines and each line into columns.
 * MakeData turns one row into a form object and passes it to the container's Add. A null container
 * or a refused row ends the read with false and no event; a full pass raises onComplete once and
 * returns true.
 */
using UnityEngine;
using System;

public abstract class DBReader<T> : IDBReader
{
	public delegate void completeHandler();
	/// <summary>
	/// Raised only by CompleteLoad after every row was added; handlers get no arguments, so results
	/// must be read from the container.
	/// </summary>
	public event completeHandler onComplete;

	protected T mData;
	public abstract bool Read(ABManager.AssetLoader loader);
	public abstract bool ReadClient(ABManager.AssetLoader loader);

	public DBReader(T data)
	{
		mData = data;
	}


	protected void CompleteLoad()
	{
		// Raising an event with no subscribers would throw NullReferenceException, so a load with
		// nobody listening just returns.
		if (onComplete == null)
		{
			return;
		}
		onComplete();
		
	}
}


public class DBReaderCoupon : DBReader<DataCoupon>
{
	public DBReaderCoupon(DataCoupon data) : base(data)
	{

	}


	public override bool Read(ABManager.AssetLoader loader)
	{
		if (mData == null)
		{
			return false;
		}

		// Format runs before any row is parsed, so it has already taken effect even when a later
		// row makes the read return false.
		mData.Format();

		TextAsset asset = Resources.Load("db/coupon_Info",typeof(TextAsset)) as TextAsset;

		// Windows line endings are reduced to \n first, so the split below leaves no stray \r in
		// the last column; "2|x\r\n" would otherwise end in "x\r".
		string entry = asset.text.Replace("\r\n", "\n");
		// A NULL cell between two pipes becomes 0 so int.Parse can read it, e.g. "5|NULL|7" turns
		// into "5|0|7". A NULL in the first or last column has no pipe on one side and is left as
		// is.
		entry = entry.Replace("|NULL|", "|0|");
		// StringSplitOptions.None keeps empty pieces, so blank lines, including one after a final
		// newline, reach MakeData like any other line.
		string[] lines = entry.Split(new string[] { "\n" }, StringSplitOptions.None);
		int lineCount = lines.Length;
		string[] dataArr = null;
		for (int i = 0; i < lineCount; i++)
		{
			dataArr = lines[i].Split(new string[] { "|" }, StringSplitOptions.None);
			// The first row that Add refuses stops the read: rows already added stay in the
			// container and onComplete is not raised.
			if (MakeData(dataArr) == false)
			{
				return false;
			}
		}

		CompleteLoad();
		return true;
	}

	/// <summary>
	/// Repeats Read step for step against the same asset, so any change to the parsing has to be
	/// made in both methods.
	/// </summary>
	public override bool ReadClient(ABManager.AssetLoader loader)
	{
		if (mData == null)
		{
			return false;
		}
		
		mData.Format();
		TextAsset asset = Resources.Load("db/coupon_Info",typeof(TextAsset)) as TextAsset;

		string entry = asset.text.Replace("\r\n", "\n");
		entry = entry.Replace("|NULL|", "|0|");
		string[] lines = entry.Split(new string[] { "\n" }, StringSplitOptions.None);
		int lineCount = lines.Length;
		string[] dataArr = null;
		for (int i = 0; i < lineCount; i++)
		{
			dataArr = lines[i].Split(new string[] { "|" }, StringSplitOptions.None);
			if (MakeData(dataArr) == false)
			{
				return false;
			}
		}

		CompleteLoad();
		return true;
	}

	/// <summary>
	/// Maps columns by position: "3|Welcome|100|2" gives couponNo 3, couponName "Welcome",
	/// couponReward 100 and couponKind 2. A row with fewer than four columns throws
	/// IndexOutOfRangeException, and a non-numeric number column throws FormatException; neither is
	/// caught here.
	/// </summary>
	bool MakeData(string[] arr)
	{
        DataFormCoupon data = new DataFormCoupon();

        data.couponNo      = int.Parse(arr[0]);
        data.couponName    = arr[1];
        data.couponReward  = int.Parse(arr[2]);
        data.couponKind    = int.Parse(arr[3]);

		return mData.Add(data);
	}
}

public class DBReaderField : DBReader<DataField>
{
	public DBReaderField(DataField data) : base(data)
	{

	}


	public override bool Read(ABManager.AssetLoader loader)
	{
		if (mData == null)
		{
			return false;
		}

		mData.Format();

		TextAsset asset = Resources.Load("db/field_Info",typeof(TextAsset)) as TextAsset;

		string entry = asset.text.Replace("\r\n", "\n");
		entry = entry.Replace("|NULL|", "|0|");
		string[] lines = entry.Split(new string[] { "\n" }, StringSplitOptions.None);
		int lineCount = lines.Length;
		string[] dataArr = null;
		for (int i = 0; i < lineCount; i++)
		{
			dataArr = lines[i].Split(new string[] { "|" }, StringSplitOptions.None);
			if (MakeData(dataArr) == false)
			{
				return false;
			}
		}

		CompleteLoad();
		return true;
	}

	public override bool ReadClient(ABManager.AssetLoader loader)
	{
		if (mData == null)
		{
			return false;
		}
		
		mData.Format();
		TextAsset asset = Resources.Load("db/field_Info",typeof(TextAsset)) as TextAsset;

		string entry = asset.text.Replace("\r\n", "\n");
		entry = entry.Replace("|NULL|", "|0|");
		string[] lines = entry.Split(new string[] { "\n" }, StringSplitOptions.None);
		int lineCount = lines.Length;
		string[] dataArr = null;
		for (int i = 0; i < lineCount; i++)
		{
			dataArr = lines[i].Split(new string[] { "|" }, StringSplitOptions.None);
			if (MakeData(dataArr) == false)
			{
				return false;
			}
		}

		CompleteLoad();
		return true;
	}

	bool MakeData(string[] arr)
	{
        DataFormField data = new DataFormField();

        data.fieldNo     = int.Parse(arr[0]);
        data.fieldType   = int.Parse(arr[1]);
        data.fieldIcon   = arr[2];

		return mData.Add(data);
	}
}

public class DBReaderGem : DBReader<DataGem>
{
	public DBReaderGem(DataGem data) : base(data)
	{

	}
	public override bool Read(ABManager.AssetLoader loader)
	{
		if (mData == null)
		{
			return false;
		}

		mData.Format();

		TextAsset asset = Resources.Load("db/gem_Info",typeof(TextAsset)) as TextAsset;

		string entry = asset.text.Replace("\r\n", "\n");
		entry = entry.Replace("|NULL|", "|0|");
		string[] lines = entry.Split(new string[] { "\n" }, StringSplitOptions.None);
		int lineCount = lines.Length;
		string[] dataArr = null;
		for (int i = 0; i < lineCount; i++)
		{
			dataArr = lines[i].Split(new string[] { "|" }, StringSplitOptions.None);
			if (MakeData(dataArr) == false)
			{
				return false;
			}
		}

		CompleteLoad();
		return true;
	}

	public override bool ReadClient(ABManager.AssetLoader loader)
	{
		if (mData == null)
		{
			return false;
		}
		
		mData.Format();
		TextAsset asset = Resources.Load("db/gem_Info",typeof(TextAsset)) as TextAsset;

		string entry = asset.text.Replace("\r\n", "\n");
		entry = entry.Replace("|NULL|", "|0|");
		string[] lines = entry.Split(new string[] { "\n" }, StringSplitOptions.None);
		int lineCount = lines.Length;
		string[] dataArr = null;
		for (int i = 0; i < lineCount; i++)
		{
			dataArr = lines[i].Split(new string[] { "|" }, StringSplitOptions.None);
			if (MakeData(dataArr) == false)
			{
				return false;
			}
		}

		CompleteLoad();
		return true;
	}

	bool MakeData(string[] arr)
	{
        DataFormGem data = new DataFormGem();

        data.gemNo  	= int.Parse(arr[0]);
        data.iconName   = arr[1];
		// Cash is parsed with the invariant culture, so "0.99" reads as 0.99 whatever the device's
		// decimal separator is; the integer columns use int.Parse with the current culture.
		data.cash      	= float.Parse(arr[2], System.Globalization.CultureInfo.InvariantCulture);
        data.gemPlus  	= int.Parse(arr[3]);
        data.keyPlus    = int.Parse(arr[4]);
        data.googleCode = arr[5];
		return mData.Add(data);
	}
}
