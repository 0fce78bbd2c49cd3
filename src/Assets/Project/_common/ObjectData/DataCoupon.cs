using System.Collections.Generic;

/// <summary>
/// Coupon rows keyed by couponNo. Add keeps the first row for a number and returns false on a
/// duplicate, and Get returns null for an unknown number.
/// </summary>
public class DataCoupon
{
	Dictionary<int, DataFormCoupon> dic = new Dictionary<int, DataFormCoupon>();
	public List<DataFormCoupon> list { get { return ToList(); } }

	//Regist: 추가하기.
	public bool Add(DataFormCoupon form)
	{
		if (dic.ContainsKey(form.couponNo) == true)
			return false;

		dic.Add(form.couponNo, form);

		return true;
	}

	//dic에서 값을 찾아와서 리턴한다.
	public DataFormCoupon Get(int itemInfoNo)
	{		
		if (dic.ContainsKey(itemInfoNo) == false)
			return null;

		return dic [itemInfoNo];
	}

	//DB 값을 리셋함
	public void Format()
	{
		dic = new Dictionary<int, DataFormCoupon> ();
	}
	
	//List로 변환	
	public List<DataFormCoupon> ToList()
	{		
		List<DataFormCoupon>  list = new List<DataFormCoupon>();	//ToList를 이용해 Dictionary에 들어있는 클래스들을 모두 List화 시킨다.	

		foreach( KeyValuePair<int,DataFormCoupon> ds in dic )
		{
			list.Add( ds.Value );
		}
		
		return list;
	}
}
