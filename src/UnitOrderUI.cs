/*
 * Animates a row of turn-order icons for a battle. UpdateQueue asks BattleController for the next
 * _size order entries and compares them with the order shown last time. It then works in phases:
 * icons that are leaving or moving to a later slot rise by _vOffset, and the departed ones are
 * destroyed. Remaining icons then slide sideways into their new slots, and newly spawned and
 * later-moved icons drop in from above. Processing stays true from the start of an update to its
 * end, and ResizeRoutine toggles a compressed spacing and reruns the update with every icon moved.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

public class UnitOrderUI : MonoBehaviour {

	/// <summary>
	/// Static, so it is shared by all instances; Awake resets it, and it counts updates in campaign
	/// 1 that moved icons.
	/// </summary>
	public static int battlestepcount = 0;

	[SerializeField]
	private UnitOrderUIItem _iconPrefab;

	[SerializeField]
	private List<UnitOrderUIItem> _icons = new List<UnitOrderUIItem>();

	[SerializeField]
	private Transform _startPosition;

	[SerializeField]
	private Transform _firstItemPosition;

	[SerializeField]
	private int _size = 6;

	[SerializeField]
	private float _hOffset;

	[SerializeField]
	private float _vOffset;

	[SerializeField]
	private float _moveSpeedHorizontal = 500;

	[SerializeField]
	private float _moveSpeedVertical = 800;

	[SerializeField]
	private Interpolate.EaseType _easing = Interpolate.EaseType.EaseInOutCubic;

	[SerializeField]
	private float _minizeFactor = 1.1f;

	[SerializeField]
	private float _maximizeFactor = 0.75f;

	[SerializeField]
	private Vector3 _normalScale;

	/// <summary>
	/// Stored in Start so ResizeRoutine can return to the normal spacing and speed.
	/// </summary>
	private float _normalHOffset;

	private float _normalSpeed;

	private int _startDepth = 150;
	private int _depthStep = 5;

	/// <summary>
	/// The order shown after the last completed update; Start must create it before UpdateQueue
	/// runs.
	/// </summary>
	private List<BattleController.OrderPair> _oldOrder;

	private bool _processing = false;

	public bool Processing {
		get { return _processing; }
	}
	
	void Awake()
	{
		battlestepcount = 0;
	}
	public void Start(){
		_oldOrder = new List<BattleController.OrderPair>();
		_normalHOffset = _hOffset;
		_normalSpeed = _moveSpeedHorizontal;
	}

	public void Resize(){
		StartCoroutine(ResizeRoutine());
	}

	private bool _minimized = false;
	/// <summary>
	/// Each call flips the mode; minimized spacing is 2.5% of normal, e.g. 100 becomes 2.5.
	/// Horizontal speed is tripled only for the duration of the forced update.
	/// </summary>
	public IEnumerator ResizeRoutine(){
		_minimized = !_minimized;
		_moveSpeedHorizontal = _normalSpeed * 3f;
		if(_minimized){
			_hOffset = _normalHOffset * 0.025f;
		}
		else{
			_hOffset = _normalHOffset;
		}
		yield return StartCoroutine(UpdateQueue(true));
		_moveSpeedHorizontal = _normalSpeed;
	}

	public IEnumerator UpdateQueue(bool forceMoveRight = false){
		UnitOrderUIItem firstOld = null;
		_processing = true;

		var newOrder = BattleCore.BattleController.GetNextUnitsInOrder(_size);
		// Entries new to the queue get fresh icons in the spawn phase.
		var toSpawnList = newOrder.Except(_oldOrder);
		var keptList = newOrder.Intersect(_oldOrder).ToList();
		
		// Icons whose unit is no longer anywhere in the new order.
		var deleteList = _icons.Where(x=>newOrder.All(y=>y!=x.Target)).ToList();


		// Icon of the unit that headed the old order, if it left; it skips the rise and slides out
		// left instead.
		if(_oldOrder.Count>0)
			firstOld = deleteList.FirstOrDefault(x=>x.Target == _oldOrder[0]);
		
		// Kept entries whose index grew, e.g. old 1, new 3: they are lifted, snapped above their
		// new slot, then dropped in with the new icons.
		var moveLeftList = keptList.Where(x=>_oldOrder.IndexOf(x)<newOrder.IndexOf(x)).ToList();
		var moveLeftIconList = _icons.Where(x=>moveLeftList.Any(y=>x.Target==y)).ToList();

		var moveList =  new List<UnitOrderUIItem>();
		moveList.AddRange(deleteList);
		moveList.AddRange(moveLeftIconList);

		if(firstOld!=null)
			moveList.Remove(firstOld);
		
		float time = 0;
		if(moveList.Count>0){
			// Rise time is vertical distance over speed, e.g. 40 / 800 = 0.05 s.
			time = Mathf.Abs(_vOffset/_moveSpeedVertical);
			foreach(var icon in moveList){
				StartCoroutine(MoveIcon(icon.transform, time,
					icon.transform.localPosition + Vector3.up * _vOffset,
					icon.transform.localRotation, icon.transform.localScale));
			}
			yield return new WaitForSeconds(time);
			foreach(var icon in deleteList){
				if(firstOld!=null && icon == firstOld)
					continue;
				
				_icons.Remove(icon);
				icon.DestroyItem();
			}

			foreach(var icon in moveLeftIconList){
				icon.transform.localPosition =  _startPosition.localPosition + Vector3.right * _hOffset * newOrder.IndexOf(icon.Target) + Vector3.up*_vOffset;
			}
		}

		// Kept entries whose index shrank slide along the row.
		var moveRightList = keptList.Where(x=>_oldOrder.IndexOf(x)>newOrder.IndexOf(x)).ToList();

		if(!forceMoveRight)
			moveList = _icons.Where(x=>moveRightList.Any(y=>x.Target==y)).ToList();
		else{
			moveList = new List<UnitOrderUIItem>();
			moveList.AddRange(_icons);
		}
		if(firstOld!=null)
			moveList.Add(firstOld);

		if(moveList.Count>0){
			// Tutorial steps start on the 4th and 8th such update in campaign index 1.
			if (MenuLoader.CampaignIndex == 1) {
				battlestepcount++;
				if(battlestepcount == 4){
					TutoralObject.StartTutorialFrom(6);
				}
				if(battlestepcount == 8){
					TutoralObject.StartTutorialFrom(7);
				}
			}
			float maxWaitTime = 0f;
			foreach(var icon in moveList){
				// The old head heads one normal spacing left of the first-item spot.
				var position = (firstOld !=null &&icon == firstOld)? _firstItemPosition.localPosition  - Vector3.right * _normalHOffset: _startPosition.localPosition + Vector3.right * _hOffset * newOrder.IndexOf(icon.Target);
				var rotation = forceMoveRight? icon.transform.localRotation : GenerateRandomRotation(); 
				// Duration is distance over speed, e.g. 200 units at 500 gives 0.4 s; the
				// coroutine waits for the longest one.
				time = (icon.transform.localPosition - position).magnitude/_moveSpeedHorizontal;
				if(time>maxWaitTime)
					maxWaitTime = time;

				if(firstOld!=null && icon!=firstOld){
					icon.SetDepth(_startDepth);
				}
				else if(firstOld!=null&&icon==firstOld){
					firstOld.HideItem();
				}

				// The new head goes to the first-item spot at 1.1 times normal scale.
				if(icon.Target == newOrder[0])
					StartCoroutine(MoveIcon(icon.transform, time, _firstItemPosition.localPosition, rotation, _normalScale * 1.1f));
				else
					StartCoroutine(MoveIcon(icon.transform, time, position, rotation, _normalScale));
			}
			yield return new WaitForSeconds(maxWaitTime);

			if(firstOld!=null){
				_icons.Remove(firstOld);
				firstOld.DestroyItem();
			}
		}
		
		var newIcons = new List<UnitOrderUIItem>();
		foreach(var orderPair in toSpawnList){
			GameObject go = NGUITools.AddChild(gameObject,_iconPrefab.gameObject);
			// Failed spawns are skipped, so that entry gets no icon.
			if(go==null)
				continue;
			UnitOrderUIItem icon = go.GetComponent<UnitOrderUIItem>();
			icon.Initialize(orderPair);
			icon.transform.localPosition = _startPosition.localPosition + Vector3.right * _hOffset * newOrder.IndexOf(icon.Target) + Vector3.up*_vOffset;
			newIcons.Add(icon);
		}
		
		moveList = new List<UnitOrderUIItem>();
		moveList.AddRange(newIcons);
		moveList.AddRange(moveLeftIconList);
	
		if(moveList.Count>0){
			time = Mathf.Abs(_vOffset/_moveSpeedVertical);
			foreach(var icon in moveList){
				var position =  (icon.Target == newOrder[0])? _firstItemPosition.localPosition : _startPosition.localPosition + Vector3.right * _hOffset * newOrder.IndexOf(icon.Target);
				var scale = (icon.Target == newOrder[0])? icon.transform.localScale * 1.1f : icon.transform.localScale;
				StartCoroutine(MoveIcon(icon.transform, time, position,GenerateRandomRotation(),scale));
			}
			yield return new WaitForSeconds(time);
		}
	
		// New icons join _icons only after their drop finishes.
		_icons.AddRange(newIcons);
	
		_oldOrder = newOrder;
		_processing = false;
	}

	public Quaternion GenerateRandomRotation(){
		return Quaternion.Euler(new Vector3(0,0,RuntimeVariables.RandomDecimal(-2,2)));
	}

	/// <summary>
	/// Eases position with _easing and lerps rotation and scale linearly over the given time. It
	/// stops if the object is destroyed and snaps to the final values; a time of 0 snaps at once.
	/// </summary>
	public IEnumerator MoveIcon(Transform obj, float time, Vector3 toPosition, Quaternion toRotation, Vector3 toScale){
		if(obj == null)
			yield break;
		var start = obj.localPosition;
		var startRotation = obj.rotation;
		var startScale = obj.localScale;
		bool needScale = (startScale-toScale).magnitude>=0.01f;
		for(float t = 0; t < time; t+=tk2dUITime.deltaTime){
			if(obj==null)
				yield break;
			float nt = t/time;
			obj.localPosition = Vector3.Lerp(start,toPosition, Interpolate.Ease01(_easing, nt));
			obj.localRotation = Quaternion.Lerp(startRotation, toRotation, nt);
			if(needScale)
				obj.localScale = Vector3.Lerp(startScale,toScale,nt);
			yield return null;
		}
		if(obj==null)
			yield break;
		obj.localPosition = toPosition;
		if(needScale)
			obj.localScale = toScale;
		obj.rotation = toRotation;
	}

	void Hide()
	{
	}
}
