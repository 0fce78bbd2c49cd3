using System.Collections.Generic;

/// <summary>
/// Notice rows keyed by noticeNo. Add keeps the first row and returns false on a duplicate number,
/// and Get returns null for an unknown number.
/// </summary>
public class DataNotice
{
	Dictionary<int, DataFormNotice> dic = new Dictionary<int, DataFormNotice>();
	public List<DataFormNotice> list { get { return ToList(); } }

	//Regist: 추가하기.
	public bool Add(DataFormNotice form)
	{
		if (dic.ContainsKey(form.noticeNo) == true)
			return false;

		dic.Add(form.noticeNo, form);

		return true;
	}

	//dic에서 값을 찾아와서 리턴한다.
	public DataFormNotice Get(int itemInfoNo)
	{		
		if (dic.ContainsKey(itemInfoNo) == false)
			return null;

		return dic [itemInfoNo];
	}

	//DB 값을 리셋함
	public void Format()
	{
		dic = new Dictionary<int, DataFormNotice> ();
	}
	
	//List로 변환	
	public List<DataFormNotice> ToList()
	{		
		List<DataFormNotice>  list = new List<DataFormNotice>();	//ToList를 이용해 Dictionary에 들어있는 클래스들을 모두 List화 시킨다.	

		foreach( KeyValuePair<int,DataFormNotice> ds in dic )
		{
			list.Add( ds.Value );
		}
		
		return list;
	}
}
