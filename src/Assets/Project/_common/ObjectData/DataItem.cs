using System.Collections.Generic;

/// <summary>
/// Item rows keyed by itemNo. Add keeps the first row and returns false on a duplicate number. Get
/// returns null for an unknown number.
/// </summary>
public class DataItem
{
	Dictionary<int, DataFormItem> dic = new Dictionary<int, DataFormItem>();
	public List<DataFormItem> list { get { return ToList(); } }

	//Regist: 추가하기.
	public bool Add(DataFormItem form)
	{
		if (dic.ContainsKey(form.itemNo) == true)
			return false;

		dic.Add(form.itemNo, form);

		return true;
	}

	//dic에서 값을 찾아와서 리턴한다.
	public DataFormItem Get(int itemInfoNo)
	{		
		if (dic.ContainsKey(itemInfoNo) == false)
			return null;

		return dic [itemInfoNo];
	}

	//DB 값을 리셋함
	public void Format()
	{
		dic = new Dictionary<int, DataFormItem> ();
	}
	
	//List로 변환	
	public List<DataFormItem> ToList()
	{		
		List<DataFormItem>  list = new List<DataFormItem>();	//ToList를 이용해 Dictionary에 들어있는 클래스들을 모두 List화 시킨다.	

		foreach( KeyValuePair<int,DataFormItem> ds in dic )
		{
			list.Add( ds.Value );
		}
		
		return list;
	}
}
