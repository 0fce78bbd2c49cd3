using System.Collections.Generic;

/// <summary>
/// Field rows keyed by fieldNo. Add keeps the first row and returns false on a duplicate number.
/// Get returns null for an unknown number.
/// </summary>
public class DataField
{
	Dictionary<int, DataFormField> dic = new Dictionary<int, DataFormField>();
	public List<DataFormField> list { get { return ToList(); } }

	//Regist: 추가하기.
	public bool Add(DataFormField form)
	{
		if (dic.ContainsKey(form.fieldNo) == true)
			return false;

		dic.Add(form.fieldNo, form);

		return true;
	}

	//dic에서 값을 찾아와서 리턴한다.
	public DataFormField Get(int itemInfoNo)
	{		
		if (dic.ContainsKey(itemInfoNo) == false)
			return null;

		return dic [itemInfoNo];
	}

	//DB 값을 리셋함
	public void Format()
	{
		dic = new Dictionary<int, DataFormField> ();
	}
	
	//List로 변환	
	public List<DataFormField> ToList()
	{		
		List<DataFormField>  list = new List<DataFormField>();	//ToList를 이용해 Dictionary에 들어있는 클래스들을 모두 List화 시킨다.	

		foreach( KeyValuePair<int,DataFormField> ds in dic )
		{
			list.Add( ds.Value );
		}
		
		return list;
	}
}
