using System.Collections.Generic;
using System.Data;
using UnityEngine;
using Xunit;

// Keeps the content that a list hands its widget.
public class ListCell : MonoBehaviour
{
	public object content;
	public string id;
	void serializeGUI(object o) { content = o; }
	void UpdateGUI(string i) { id = i; }
}

// Lists and grids.
public class ListTests : EngineTest
{
	// The prefabs a GridView loads: a grid of two cells per line, 100 high, and a cell with a "name" label.
	static void GridPrefabs()
	{
		GameObject grid = new GameObject("grid");
		UIGrid g = grid.AddComponent<UIGrid>();
		g.maxPerLine = 2;
		g.cellHeight = 50f;
		grid.AddComponent<ExtendedTransformationInfo>().position = new Vector3(0f, 100f, 0f);
		EngineHost.RegisterResource("GUI/grid", grid);
		foreach (string type in new[] { "cell", "wideCell" })
		{
			GameObject cell = new GameObject(type);
			UiScene.Child(cell, "name").AddComponent<UILabel>();
			UiScene.Child(cell, "_clickMarker");
			UiScene.Child(cell, "_elementCounter").AddComponent<UILabel>();
			if (type == "wideCell") UiScene.Child(cell, "wide");
			EngineHost.RegisterResource("GUI/" + type, cell);
		}
	}

	static DataView Names(params string[] names)
	{
		DataTable t = new DataTable();
		t.Columns.Add("name");
		foreach (string n in names) t.Rows.Add(n);
		return t.DefaultView;
	}

	static GridView Grid(GameObjectPool pool = null)
	{
		GridPrefabs();
		GameObject go = new GameObject("gridView");
		go.SetActive(false);
		GridView view = go.AddComponent<GridView>();
		view.contentParent = UiScene.Child(go, "content");
		view.gridPath = "GUI/grid";
		view.elementPath = "GUI/cell";
		view.fieldNameForElementCallback = "name";
		view.elementPool = pool;
		go.SetActive(true);
		return view;
	}

	static Transform Cell(GridView view, int i) { return view.contentParent.transform.GetChild(0).GetChild(i); }

	[Fact]
	public void GridFillsItsCellsFromTheDataAndMarksTheSelection()
	{
		GridView view = Grid();
		view.setDataAndCreate(Names("Ann", "Bob", "Cid"));
		Frames(1);
		Transform grid = view.contentParent.transform.GetChild(0);
		Assert.Equal(3, grid.childCount);
		Assert.Equal("Bob", Cell(view, 1).Find("name").GetComponent<UILabel>().text);
		Assert.Equal("3", Cell(view, 2).Find("_elementCounter").GetComponent<UILabel>().text);
		Assert.Equal(new Vector3(0f, -50f, 0f), Cell(view, 2).localPosition);
		view.setSelection("Bob");
		view.setSelection("Ann");
		Assert.True(Cell(view, 0).Find("_clickMarker").gameObject.activeSelf);
		Assert.False(Cell(view, 1).Find("_clickMarker").gameObject.activeSelf);

		view.setElementPath("GUI/wideCell");
		view.setDataAndCreate(Names("Dan"));
		Frames(1);
		Assert.Equal(1, view.contentParent.transform.childCount);
		Assert.NotNull(Cell(view, 0).Find("wide"));
	}

	[Fact]
	public void PooledCellsAreShownAndComeBackForTheNextData()
	{
		GridPrefabs();
		GameObject go = new GameObject("pool");
		go.SetActive(false);
		GameObjectPool pool = go.AddComponent<GameObjectPool>();
		pool.getObjectTypeFromResources = "GUI/cell";
		pool.objectCount = 2;
		go.SetActive(true);
		GridView view = Grid(pool);
		view.setDataAndCreate(Names("Ann", "Bob"));
		Frames(1);
		Assert.True(Cell(view, 1).gameObject.activeInHierarchy);
		view.setDataAndCreate(Names("Cid", "Dan"));
		Frames(1);
		Assert.Equal("Dan", Cell(view, 1).Find("name").GetComponent<UILabel>().text);
		Assert.True(Cell(view, 1).gameObject.activeInHierarchy);
	}

	static T List<T>(DataAdapter data) where T : ListView
	{
		GameObject cell = new GameObject("cell");
		cell.AddComponent<ListCell>();
		EngineHost.RegisterResource("GUI/listCell", cell);
		GameObject go = new GameObject("list");
		go.SetActive(false);
		T list = go.AddComponent<T>();
		list.guiWidget = cell;
		list.parentObject = go.transform;
		list.useIntegerId = true;
		list.offsetVec = new Vector3(0f, -100f, 0f);
		list.dataAdapter = data;
		go.SetActive(true);
		Frames(1);
		return list;
	}

	[Fact]
	public void ListShowsTheAdaptersDataInOrder()
	{
		DataAdapter data = new GameObject("data").AddComponent<DataAdapter>();
		ListView list = List<ListView>(data);
		data.SetData(new object[] { "a", "b", "c" });
		ListCell[] cells = list.GetComponentsInChildren<ListCell>();
		Assert.Equal(3, cells.Length);
		Assert.Equal("c", cells[2].content);
		Assert.Equal("2", cells[2].id);
		Assert.Equal(-200f, cells[2].transform.localPosition.y);
		list.ShiftElementOrderForward();
		list.updatePosition();
		Frames(15);
		Assert.Equal(-200f, cells[0].transform.localPosition.y, 2);
		Assert.Equal(0f, cells[1].transform.localPosition.y, 2);
	}

	[Fact]
	public void PagerPagesThroughDataThatCameLater()
	{
		DataAdapter data = new GameObject("data").AddComponent<DataAdapter>();
		ListViewPager pager = List<ListViewPager>(data);
		data.SetData(new object[] { "a", "b", "c" });
		Frames(1);
		ListCell[] cells = pager.GetComponentsInChildren<ListCell>(true);
		Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(cells, c => c.gameObject.activeSelf));
		pager.pageUp();
		pager.pageUp();
		pager.pageUp();
		Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(cells, c => c.gameObject.activeSelf));
		pager.loopPages = true;
		data.SetData(new object[] { "d", "e" });
		Frames(1);
		pager.pageDown();
		cells = pager.GetComponentsInChildren<ListCell>(true);
		Assert.Equal(new[] { false, true }, System.Array.ConvertAll(cells, c => c.gameObject.activeSelf));
	}

	[Fact]
	public void SliderSlidesToTheNextElementAndBackToAnIndex()
	{
		DataAdapter data = new GameObject("data").AddComponent<DataAdapter>();
		ListViewSlider slider = List<ListViewSlider>(data);
		slider.loopPages = true;
		data.SetData(new object[] { "a", "b", "c" });
		ListCell[] cells = slider.GetComponentsInChildren<ListCell>();
		slider.SlideForward();
		Frames(20);
		Assert.Equal(new[] { -200f, 0f, -100f }, System.Array.ConvertAll(cells, c => Mathf.Round(c.transform.localPosition.y)));
		slider.SlideTo(0);
		Frames(40);
		Assert.Equal(new[] { 0f, -100f, -200f }, System.Array.ConvertAll(cells, c => Mathf.Round(c.transform.localPosition.y)));
	}
}
