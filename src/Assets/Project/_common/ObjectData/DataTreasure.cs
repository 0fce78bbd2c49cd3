using System.Collections.Generic;

/// <summary>
/// Treasure rows keyed by treasureNo. Add keeps the first row and returns false on a duplicate
/// number, and Get returns null for an unknown number.
/// </summary>
public class DataTreasure
{
	Dictionary<int, DataFormTreasure> dic = new Dictionary<int, DataFormTreasure>();
	public List<DataFormTreasure> list { get { return ToList(); } }

	//Regist: 추가하기.
	public bool Add(DataFormTreasure form)
	{
		if (dic.ContainsKey(form.treasureNo) == true)
			return false;

		dic.Add(form.treasureNo, form);

		return true;
	}

	//dic에서 값을 찾아와서 리턴한다.
	public DataFormTreasure Get(int itemInfoNo)
	{		
		if (dic.ContainsKey(itemInfoNo) == false)
			return null;

		return dic [itemInfoNo];
	}

	//DB 값을 리셋함
	public void Format()
	{
		dic = new Dictionary<int, DataFormTreasure> ();
	}
	
	//List로 변환	
	public List<DataFormTreasure> ToList()
	{		
		List<DataFormTreasure>  list = new List<DataFormTreasure>();	//ToList를 이용해 Dictionary에 들어있는 클래스들을 모두 List화 시킨다.	

		foreach( KeyValuePair<int,DataFormTreasure> ds in dic )
		{
			list.Add( ds.Value );
		}
		
		return list;
	}
}
