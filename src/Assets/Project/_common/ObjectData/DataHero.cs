using System.Collections.Generic;

/// <summary>
/// Hero rows keyed by heroNo. Add keeps the first row and returns false on a duplicate number. Get
/// returns null for an unknown number.
/// </summary>
public class DataHero
{
	Dictionary<int, DataFormHero> dic = new Dictionary<int, DataFormHero>();
	public List<DataFormHero> list { get { return ToList(); } }

	//Regist: 추가하기.
	public bool Add(DataFormHero form)
	{
		if (dic.ContainsKey(form.heroNo) == true)
			return false;

		dic.Add(form.heroNo, form);

		return true;
	}

	//dic에서 값을 찾아와서 리턴한다.
	public DataFormHero Get(int itemInfoNo)
	{		
		if (dic.ContainsKey(itemInfoNo) == false)
			return null;

		return dic [itemInfoNo];
	}

	//DB 값을 리셋함
	public void Format()
	{
		dic = new Dictionary<int, DataFormHero> ();
	}
	
	//List로 변환	
	public List<DataFormHero> ToList()
	{		
		List<DataFormHero>  list = new List<DataFormHero>();	//ToList를 이용해 Dictionary에 들어있는 클래스들을 모두 List화 시킨다.	

		foreach( KeyValuePair<int,DataFormHero> ds in dic )
		{
			list.Add( ds.Value );
		}
		
		return list;
	}
}
