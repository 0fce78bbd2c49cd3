using System.Collections.Generic;

/// <summary>
/// Pet rows keyed by petNo. Add keeps the first row and returns false on a duplicate number. Get
/// returns null for an unknown number.
/// </summary>
public class DataPet
{
	Dictionary<int, DataFormPet> dic = new Dictionary<int, DataFormPet>();
	public List<DataFormPet> list { get { return ToList(); } }

	//Regist: 추가하기.
	public bool Add(DataFormPet form)
	{
		if (dic.ContainsKey(form.petNo) == true)
			return false;

		dic.Add(form.petNo, form);

		return true;
	}

	//dic에서 값을 찾아와서 리턴한다.
	public DataFormPet Get(int itemInfoNo)
	{		
		if (dic.ContainsKey(itemInfoNo) == false)
			return null;

		return dic [itemInfoNo];
	}

	//DB 값을 리셋함
	public void Format()
	{
		dic = new Dictionary<int, DataFormPet> ();
	}
	
	//List로 변환	
	public List<DataFormPet> ToList()
	{		
		List<DataFormPet>  list = new List<DataFormPet>();	//ToList를 이용해 Dictionary에 들어있는 클래스들을 모두 List화 시킨다.	

		foreach( KeyValuePair<int,DataFormPet> ds in dic )
		{
			list.Add( ds.Value );
		}
		
		return list;
	}
}
