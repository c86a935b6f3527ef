/*
 * Shows kill messages from PlayerController.listKillName in a stack of six UI rows. Each row has a
 * moving object, a coloured text, a cover text whose CanvasGroup fades, and a LineKillModel that
 * tracks its slot order, whether it is filled next (isBottom) and whether it is hidden (isDelete).
 * Init must run first to fill the lists. After that, an outside caller drives UpdateTextKill,
 * which keeps time with Time.deltaTime once startClear is set. It shows one queued name at a time
 * and scrolls the oldest row out when more than four rows are visible. After each 1.5 seconds
 * without a new name, it fades out the top row.
 */
using System.Collections.Generic;
using MEC;
using UnityEngine;
using UnityEngine.UI;

public class TextKillManager : MonoBehaviour
{
	public static TextKillManager Instance;

	public LTDescr ltLineMoveTimeOut;

	public List<GameObject> _listLineMove;

	public GameObject txtLineMove1;

	public GameObject txtLineMove2;

	public GameObject txtLineMove3;

	public GameObject txtLineMove4;

	public GameObject txtLineMove5;

	public GameObject txtLineMove6;

	public List<Text> _listTextCover;

	public Text txtCover1;

	public Text txtCover2;

	public Text txtCover3;

	public Text txtCover4;

	public Text txtCover5;

	public Text txtCover6;

	public List<Text> _listTextKill;

	public Text txtLine1;

	public Text txtLine2;

	public Text txtLine3;

	public Text txtLine4;

	public Text txtLine5;

	public Text txtLine6;

	/// <summary>
	/// Local Y for each order slot, indexed by LineKillModel.order. Orders 4 and 5 share -220, the
	/// same value as firstPo, where a row that scrolls out is parked.
	/// </summary>
	public List<int> _listOrderPostion;

	public List<LineKillModel> _listLineKillModel;

	/// <summary>
	/// UpdateTextKill does nothing until this is set from outside.
	/// </summary>
	public bool startClear;

	public int indexShow;

	/// <summary>
	/// Length in seconds of every move and fade. checkShow shortens it as the backlog of names
	/// grows.
	/// </summary>
	private float timeTool = 1f;

	private float TimeClear = 1.5f;

	private float DefaultTime = 1.5f;

	private float firstPo = -220f;

	/// <summary>
	/// Cleared while a row is entering or a timeout fade runs, so checkShow starts only one name at
	/// a time.
	/// </summary>
	public bool canShowNewName = true;

	private void Awake()
	{
		Instance = this;
	}

	public void UpdateTextKill()
	{
		if (startClear)
		{
			// The idle countdown runs only between names, because SetTextKill resets it to
			// DefaultTime.
			if (TimeClear > 0f)
			{
				TimeClear -= Time.deltaTime;
			}
			else
			{
				checkClear();
				TimeClear = DefaultTime;
			}
			checkShow();
		}
	}

	public void Init()
	{
		_listTextKill = new List<Text>();
		_listTextKill.Add(txtLine1);
		_listTextKill.Add(txtLine2);
		_listTextKill.Add(txtLine3);
		_listTextKill.Add(txtLine4);
		_listTextKill.Add(txtLine5);
		_listTextKill.Add(txtLine6);
		_listTextCover = new List<Text>();
		_listTextCover.Add(txtCover1);
		_listTextCover.Add(txtCover2);
		_listTextCover.Add(txtCover3);
		_listTextCover.Add(txtCover4);
		_listTextCover.Add(txtCover5);
		_listTextCover.Add(txtCover6);
		_listLineMove = new List<GameObject>();
		_listLineMove.Add(txtLineMove1);
		_listLineMove.Add(txtLineMove2);
		_listLineMove.Add(txtLineMove3);
		_listLineMove.Add(txtLineMove4);
		_listLineMove.Add(txtLineMove5);
		_listLineMove.Add(txtLineMove6);
		_listLineKillModel = new List<LineKillModel>();
		// Row i starts hidden at order i, and row 0 is the first row to be filled.
		for (int i = 0; i < _listLineMove.Count; i++)
		{
			LineKillModel lineKillModel = new LineKillModel(i, i, isBottom: false, isDelete: true);
			if (i == 0)
			{
				lineKillModel.isBottom = true;
			}
			_listLineKillModel.Add(lineKillModel);
		}
		_listOrderPostion = new List<int>();
		_listOrderPostion.Add(-60);
		_listOrderPostion.Add(-100);
		_listOrderPostion.Add(-140);
		_listOrderPostion.Add(-180);
		_listOrderPostion.Add(-220);
		_listOrderPostion.Add(-220);
		indexShow = 0;
		canShowNewName = true;
	}

	public void SetTextKill(string BugKill, string BugDie)
	{
		checkFullList();
		// Each new name restarts the 1.5-second idle timer, so rows fade only after a pause in
		// kills.
		TimeClear = DefaultTime;
		int bottomIndex = GetBottomIndex();
		string text = string.Format("<color=#00a8ff>{0} </color><color=#ff0000>stomped</color> <color=#8B8B8B>{1}</color>", BugKill, BugDie);
		string text2 = $"{BugKill} stomped {BugDie}12345";
		if (bottomIndex < _listTextKill.Count)
		{
			_listTextKill[bottomIndex].text = text;
			_listTextCover[bottomIndex].text = text2;
			LineMoveIn(bottomIndex);
		}
		MusicGameController.Instance.PlaySoundOneShort("sfx_killing_popup");
	}

	public int GetBottomIndex()
	{
		for (int i = 0; i < _listLineKillModel.Count; i++)
		{
			LineKillModel lineKillModel = _listLineKillModel[i];
			if (lineKillModel.isBottom)
			{
				return i;
			}
		}
		// Falls back to row 0 when no row is marked.
		return 0;
	}

	public int GetTopIndex()
	{
		for (int i = 0; i < _listLineKillModel.Count; i++)
		{
			LineKillModel lineKillModel = _listLineKillModel[i];
			if (lineKillModel.order == 0)
			{
				return i;
			}
		}
		return 0;
	}

	public void LineMoveIn(int bottomIndex)
	{
		if (bottomIndex >= _listLineMove.Count)
		{
			return;
		}
		float num = 40f;
		GameObject obj = _listLineMove[bottomIndex];
		// The new row rises 40 units over timeTool seconds while its cover fades from 0 to 1.
		LeanTween.moveLocalY(obj, obj.transform.localPosition.y + num, timeTool).setEaseOutExpo();
		Text textCover = _listTextCover[bottomIndex];
		CanvasGroup canvasGroup = textCover.GetComponent<CanvasGroup>();
		LeanTween.value(0f, 1f, timeTool).setEaseOutExpo().setOnUpdate(delegate(float value)
		{
			canvasGroup.alpha = value;
		})
			.setOnComplete(delegate
			{
				canvasGroup.alpha = 1f;
				// Hands the bottom mark to the next row, wrapping from the last row back to row 0,
				// and marks this row visible.
				if (bottomIndex == _listLineKillModel.Count - 1)
				{
					_listLineKillModel[bottomIndex].isBottom = false;
					_listLineKillModel[0].isBottom = true;
				}
				else
				{
					_listLineKillModel[bottomIndex].isBottom = false;
					_listLineKillModel[bottomIndex + 1].isBottom = true;
				}
				_listLineKillModel[bottomIndex].isDelete = false;
			});
		// Reopens for the next name 0.1 seconds after the tween's length; for example, with
		// timeTool 0.4 the next name can start 0.5 seconds later.
		Timing.RunCoroutine(GameObjectHelper.Instance.DelayMethodCoro_Float(timeTool + 0.1f, delegate
		{
			canShowNewName = true;
		}));
	}

	public void LineMoveOut()
	{
		float num = 40f;
		int topIndex = GetTopIndex();
		// Every row moves up 40 units. Only the top row (order 0) fades, and when the fade
		// completes it is rotated to the last order and parked at firstPo.
		for (int i = 0; i < _listLineMove.Count; i++)
		{
			GameObject obj = _listLineMove[i];
			LeanTween.moveLocalY(obj, obj.transform.localPosition.y + num, timeTool).setEaseOutExpo();
		}
		if (topIndex < _listTextCover.Count)
		{
			Text textCover = _listTextCover[topIndex];
			CanvasGroup canvasGroup = textCover.GetComponent<CanvasGroup>();
			LeanTween.value(1f, 0f, timeTool).setEaseOutExpo().setOnUpdate(delegate(float value)
			{
				canvasGroup.alpha = value;
			})
				.setOnComplete(delegate
				{
					canvasGroup.alpha = 0f;
					ResetOrderMoveOut(topIndex);
					if (topIndex < _listLineMove.Count)
					{
						_listLineMove[topIndex].transform.SetLocalPositionY(firstPo);
					}
				});
		}
	}

	public void LineMoveTimeOut()
	{
		// Blocks new names while the fade runs; the completion callback reopens them.
		canShowNewName = false;
		float num = 40f;
		int topIndex = GetTopIndex();
		for (int i = 0; i < _listLineMove.Count; i++)
		{
			GameObject obj = _listLineMove[i];
			LeanTween.moveLocalY(obj, obj.transform.localPosition.y + num, timeTool).setEaseOutExpo();
		}
		if (topIndex < _listTextCover.Count)
		{
			Text textCover = _listTextCover[topIndex];
			CanvasGroup canvasGroup = textCover.GetComponent<CanvasGroup>();
			ltLineMoveTimeOut = LeanTween.value(1f, 0f, timeTool).setEaseOutExpo().setOnUpdate(delegate(float value)
			{
				canvasGroup.alpha = value;
			})
				.setOnComplete(delegate
				{
					canvasGroup.alpha = 0f;
					ResetOrderMoveOut(topIndex);
					// Unlike LineMoveOut, this snaps every hidden row back to the Y for its order,
					// instead of parking only the top row at firstPo.
					ResetOrderPosition();
					canShowNewName = true;
				});
		}
	}

	public void ResetOrderPosition()
	{
		for (int i = 0; i < _listLineKillModel.Count; i++)
		{
			if (_listLineKillModel[i].isDelete)
			{
				_listLineMove[i].transform.SetLocalPositionY(_listOrderPostion[_listLineKillModel[i].order]);
			}
		}
	}

	/// <summary>
	/// For example, orders 0,1,2,3,4,5 with index 0 become 5,0,1,2,3,4. The removed row is hidden
	/// and the others move up one slot, never below 0.
	/// </summary>
	public void ResetOrderMoveOut(int index)
	{
		for (int i = 0; i < _listLineKillModel.Count; i++)
		{
			if (i == index)
			{
				_listLineKillModel[i].order = _listLineKillModel.Count - 1;
				_listLineKillModel[i].isDelete = true;
				if (_listLineKillModel[i].order < 0)
				{
					_listLineKillModel[i].order = 0;
				}
			}
			else
			{
				_listLineKillModel[i].order--;
				if (_listLineKillModel[i].order < 0)
				{
					_listLineKillModel[i].order = 0;
				}
			}
		}
	}

	private void checkFullList()
	{
		int num = 0;
		for (int i = 0; i < _listLineKillModel.Count; i++)
		{
			if (!_listLineKillModel[i].isDelete)
			{
				num++;
			}
		}
		// When five or six rows are visible, the oldest scrolls out before the new one enters.
		if (num > 4)
		{
			LineMoveOut();
		}
	}

	public void checkClear()
	{
		for (int i = 0; i < _listLineKillModel.Count; i++)
		{
			if (!_listLineKillModel[i].isDelete)
			{
				LineMoveTimeOut();
				break;
			}
		}
	}

	public void checkShow()
	{
		if (indexShow < PlayerController.Instance.listKillName.Count && canShowNewName)
		{
			canShowNewName = false;
			int num = PlayerController.Instance.listKillName.Count - indexShow;
			// Backlog sets the speed: more than 5 waiting gives 0.1 seconds, 5 gives 0.2, 4 gives
			// 0.3, 3 gives 0.4 and 2 gives 0.6. A backlog of 1 keeps the previous timeTool.
			if (num > 5)
			{
				timeTool = 0.1f;
			}
			else
			{
				switch (num)
				{
				case 2:
					timeTool = 0.6f;
					break;
				case 3:
					timeTool = 0.4f;
					break;
				case 4:
					timeTool = 0.3f;
					break;
				case 5:
					timeTool = 0.2f;
					break;
				}
			}
			List<KillNameModel> listKillName = PlayerController.Instance.listKillName;
			if (indexShow < listKillName.Count)
			{
				SetTextKill(listKillName[indexShow].nameKill, listKillName[indexShow].nameDie);
				indexShow++;
			}
		}
	}

	public void ResetTextKill()
	{
		// Rebuilds the row models as Init does and puts row j at _listOrderPostion[j]. Only the
		// coloured texts are cleared; the cover texts keep their content.
		indexShow = 0;
		canShowNewName = true;
		_listLineKillModel = new List<LineKillModel>();
		for (int i = 0; i < _listLineMove.Count; i++)
		{
			LineKillModel lineKillModel = new LineKillModel(i, i, isBottom: false, isDelete: true);
			if (i == 0)
			{
				lineKillModel.isBottom = true;
			}
			_listLineKillModel.Add(lineKillModel);
		}
		for (int j = 0; j < _listLineMove.Count; j++)
		{
			_listLineMove[j].transform.SetLocalPositionY(_listOrderPostion[j]);
			_listTextKill[j].text = string.Empty;
		}
	}
}
