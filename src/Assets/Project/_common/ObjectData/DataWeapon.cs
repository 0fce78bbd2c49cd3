using System.Collections.Generic;

/// <summary>
/// Weapon rows keyed by weaponNo. Add keeps the first row and returns false on a duplicate number,
/// and Get returns null for an unknown number.
/// </summary>
public class DataWeapon
{
	Dictionary<int, DataFormWeapon> dic = new Dictionary<int, DataFormWeapon>();
	public List<DataFormWeapon> list { get { return ToList(); } }

	//Regist: 추가하기.
	public bool Add(DataFormWeapon form)
	{
		if (dic.ContainsKey(form.weaponNo) == true)
			return false;

		dic.Add(form.weaponNo, form);

		return true;
	}

	//dic에서 값을 찾아와서 리턴한다.
	public DataFormWeapon Get(int itemInfoNo)
	{		
		if (dic.ContainsKey(itemInfoNo) == false)
			return null;

		return dic [itemInfoNo];
	}

	//DB 값을 리셋함
	public void Format()
	{
		dic = new Dictionary<int, DataFormWeapon> ();
	}
	
	//List로 변환	
	public List<DataFormWeapon> ToList()
	{		
		List<DataFormWeapon>  list = new List<DataFormWeapon>();	//ToList를 이용해 Dictionary에 들어있는 클래스들을 모두 List화 시킨다.	

		foreach( KeyValuePair<int,DataFormWeapon> ds in dic )
		{
			list.Add( ds.Value );
		}
		
		return list;
	}
}
