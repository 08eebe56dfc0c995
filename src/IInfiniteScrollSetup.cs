using UnityEngine;

/// <summary>
/// Components beside an InfiniteScroll that fill its items: OnPostSetupItems runs once the items
/// exist, OnUpdateItem whenever an item is given another index.
/// </summary>
public interface IInfiniteScrollSetup
{
	void OnPostSetupItems();
	void OnUpdateItem(int itemCount, GameObject obj);
}
