using System.Collections.Generic;

/// <summary>
/// Gem rows keyed by gemNo. Add keeps the first row and returns false on a duplicate number. Get
/// returns null for an unknown number.
/// </summary>
public class DataGem
{
	Dictionary<int, DataFormGem> dic = new Dictionary<int, DataFormGem>();
	public List<DataFormGem> list { get { return ToList(); } }

	//Regist: 추가하기.
	public bool Add(DataFormGem form)
	{
		if (dic.ContainsKey(form.gemNo) == true)
			return false;

		dic.Add(form.gemNo, form);

		return true;
	}

	//dic에서 값을 찾아와서 리턴한다.
	public DataFormGem Get(int itemInfoNo)
	{		
		if (dic.ContainsKey(itemInfoNo) == false)
			return null;

		return dic [itemInfoNo];
	}

	//DB 값을 리셋함
	public void Format()
	{
		dic = new Dictionary<int, DataFormGem> ();
	}
	
	//List로 변환	
	public List<DataFormGem> ToList()
	{		
		List<DataFormGem>  list = new List<DataFormGem>();	//ToList를 이용해 Dictionary에 들어있는 클래스들을 모두 List화 시킨다.	

		foreach( KeyValuePair<int,DataFormGem> ds in dic )
		{
			list.Add( ds.Value );
		}
		
		return list;
	}
}
