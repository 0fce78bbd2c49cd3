using System.Collections.Generic;

/// <summary>
/// Monster rows keyed by monsterNo. Add keeps the first row and returns false on a duplicate
/// number, and Get returns null for an unknown number.
/// </summary>
public class DataMonster
{
	Dictionary<int, DataFormMonster> dic = new Dictionary<int, DataFormMonster>();
	public List<DataFormMonster> list { get { return ToList(); } }

	//Regist: 추가하기.
	public bool Add(DataFormMonster form)
	{
		if (dic.ContainsKey(form.monsterNo) == true)
			return false;

		dic.Add(form.monsterNo, form);

		return true;
	}

	//dic에서 값을 찾아와서 리턴한다.
	public DataFormMonster Get(int itemInfoNo)
	{		
		if (dic.ContainsKey(itemInfoNo) == false)
			return null;

		return dic [itemInfoNo];
	}

	//DB 값을 리셋함
	public void Format()
	{
		dic = new Dictionary<int, DataFormMonster> ();
	}
	
	//List로 변환	
	public List<DataFormMonster> ToList()
	{		
		List<DataFormMonster>  list = new List<DataFormMonster>();	//ToList를 이용해 Dictionary에 들어있는 클래스들을 모두 List화 시킨다.	

		foreach( KeyValuePair<int,DataFormMonster> ds in dic )
		{
			list.Add( ds.Value );
		}
		
		return list;
	}
}
