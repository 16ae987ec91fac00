	/*
	 * Turns mouse drags over level blocks into coloured lines joining matching colour points.
	 * While the button is held, Update raycasts to the block under the pointer. It then either
	 * starts a line from a coloured point or coloured block, or, once drawing, routes the step
	 * through SearchCondition and SwitchFunctions to extend, cut back, wipe or finish the line.
	 * Each line lives in a ColorPoint: _DictinBlocks holds its blocks under keys 0..n-1 in drawing
	 * order, and ListBungParent holds its spawned segments, segment k normally joining entries k
	 * and k+1. Releasing the button resets the drag state, and a finished line animates its
	 * segments before checking for a win.
	 */
	using UnityEngine;
	using System.Collections;
	using System.Collections.Generic;

public class LineMacker : MonoBehaviour {
		/// <summary>
		/// Static handle to this component, assigned in Awake.
		/// </summary>
		public static LineMacker line_Macker;
		public WinGameScript winGameScript;
		public bool startLine; //начинаю писать линию

		//координаты последней зоны
		public Vector3
			lastZonePosition,
			curZonePosition;

		/// <summary>
		/// Its values 1–4 are the side codes that RotateBangee copies and ParticleQuaternion turns
		/// into rotations.
		/// </summary>
		public enum ListBlockBeside
		{
			Up = 1,
			Right = 2,
			Down = 3,
			Left = 4
		}

		/// <summary>
		/// Each value is the index of its prefab in ListBungee, so that list must be filled in this
		/// order.
		/// </summary>
		public enum ListBungeePrefabs
		{
			bungeeSimple = 0,
			bungeeDescent_1 = 1,
			bungeeDescent_2 = 2,
			bungeeClimb_1 = 3,
			bungeeClimb_2 = 4
		}

		/// <summary>
		/// Action codes: SearchCondition returns one as an int and SwitchFunctions runs the
		/// matching handler.
		/// </summary>
		public enum NameFunctions
		{
			NothingTooDoo = 0,
			Instantiate = 1, //стандартное создание линий в виде листа
			ClearLine = 2, // очистить линии
			ClearLinesUpToThatPointWhereIstand = 3, //очистить линии от точки до той, где я стою
			LastPointAdd = 4, //если цветная точка
			WhitePoint = 5, // если белая точка
			ClearDifferentColorList = 6 // важно: блок содержит линию не того цвета
		}
			



		/// <summary>
		/// Colour number of the line being drawn, compared with Block.NumberOfColor; 0 means none
		/// and is restored on button release.
		/// </summary>
		public int curNumberLine;
		/// <summary>
		/// Side of lastBlock on which the current block lies (1–4), written by RotateBangee and
		/// read when orienting flat and sloped segments.
		/// </summary>
		public int DirectionParticleLines;
		public bool MenuIsActive;
		public List<GameObject> ListBungee = new List<GameObject> ();
		/// <summary>
		/// Set during a press so that the release branch of Update runs only once after each press.
		/// </summary>
		private bool myTrChangePosition = true;
		public Animator MainMenu;
		public Transform myTransform;
		/// <summary>
		/// Block under the pointer this frame, or the diagonal substitute chosen by
		/// FunctionalForDiagonal; null after release.
		/// </summary>
		public Block _blockClass = new Block ();
		/// <summary>
		/// Most recently appended or anchored block of the line; a normal step must be an
		/// orthogonal neighbour of it.
		/// </summary>
		public Block lastBlock;
		/// <summary>
		/// Colour point whose line is being edited, looked up in ParametrForStartWroteLines.
		/// </summary>
		public ColorPoint curColorPoint;
		public bool testBool = true;



		void Awake ()
		{
			line_Macker = this;
		}


		/// <summary>
		/// Drag handling runs only while MenuIsActive, which WinGame clears so the board ignores
		/// input after a win.
		/// </summary>
		void Update ()
		{
			if (MenuIsActive == true) {

				// The held-button test is true on every frame of a press, and each frame appends
				// at most one block.
				if (Input.GetMouseButton (0)) {

					RaycastHit hit;
					Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);

					if (Physics.Raycast (ray, out hit)) {
						Collider ZoneCollider = hit.collider;
						// Segment anchor: the collider's position raised 5.1 on y;
						// FunctionalForDiagonal applies the same lift so lerped segment positions
						// stay consistent.
						curZonePosition = new Vector3 (ZoneCollider.transform.position.x, ZoneCollider.transform.position.y + 5.1f, ZoneCollider.transform.position.z);
						GameObject ZoneObject = ZoneCollider.gameObject;
						// Updates _blockClass by object name; a collider with no matching block
						// leaves the previous value in place.
						SearchBlock (ZoneObject);



						// While the pointer stays on the block last appended nothing happens, so a
						// held press does not re-add it every frame.
						if (_blockClass == lastBlock) {
							return;
						}
						// Once drawing, each new block is judged against lastBlock: an orthogonal
						// neighbour, a block already in this line (a jump back), or a possible
						// diagonal step.
						if (startLine == true) 
						{
							// PositionLineMacker also records the direction to the new block; the
							// action is then chosen from the block's tag and colour.
							if (PositionLineMacker(_blockClass, lastBlock) == true)
							{
								SwitchFunctions(SearchCondition()); // новая функция (применяется переключатель)
							}

							else if (SameBlockInList (_blockClass, curColorPoint) == true) 
							{
								//Если он в ДАННОМ масиве - очистить массив ТОЛЬКО до него
								StartClearUpTooThePoint (_blockClass);
								// Cutting back leaves the touched block as the line's last entry;
								// re-anchoring makes it lastBlock so drawing resumes from there.
								ParametrForStartWroteLines ();
							}

							else
							{
								//посмотреть не диагональ ли рядом
								FunctionalForDiagonal(_blockClass, lastBlock);
							}
								
						} else if (ZoneCollider.tag == "Point") {
							//Если стоишь на цветной точке
							if (_blockClass.LockedZone == true) {
								return;
							}
							// Colour 0 marks a point with no line colour, so it cannot start a
							// line.
							if (_blockClass.NumberOfColor == 0) {
								return;
							}
							// Pressing a coloured point anchors the drag there and adds the point
							// to its line if it is absent.
							ParametrForStartWroteLines ();
							// If the point's line already has other entries, FullCLearList wipes
							// it and keeps only this point at key 0, so the line restarts.
							if (curColorPoint._DictinBlocks.Count > 1) {
								FullCLearList (_blockClass);
							}

						} else if (_blockClass.bool_ImReady == true) {
							//Если я стою на уже заполненном блоке
							ParametrForStartWroteLines ();
							// Pressing a block already in a line: ParametrForStartWroteLines
							// anchors there and finds its colour point first, then the line is cut
							// back so this block is its last entry.
							StartClearUpTooThePoint (_blockClass);
						}


					}
					myTrChangePosition = true;

				} else if (myTrChangePosition == true) {
					// First frame after release: forget the drag so the next press starts fresh,
					// then clear the flag so this branch runs once.
					lastBlock = null;
					_blockClass = null;
					myTrChangePosition = false;
					curNumberLine = 0;
					MenuCore._Menu_core.StarsAnimPointUp ();
					startLine = false;

				}
			}
		}



		//Находим скрипт нужной бунжи
		public int ActiveSriptsInBungee(ColorPoint _curPoint)
		{
		// Counts active-and-enabled sprites in the first segment's ListLittleSprites; returns 0
		// when the first slot is null.
		int numb = 0;
			if (_curPoint.ListBungParent [0] != null) {
				bungeeParent parent = _curPoint.ListBungParent [0].bungeParent;
				foreach (bungee bung in parent.ListLittleSprites) {
					if (bung.isActiveAndEnabled == true) {
						numb++;
					}
				}
			}
			return numb;
		}



		public GameObject BungeePrefabs(ListBungeePrefabs _listbungePref)
		{
			// Casts the enum to its ListBungee index, e.g. bungeeClimb_1 gives element 3.
			return ListBungee [(int)_listbungePref];
		}


		//переворачивает префаб, чтобы он соответствовал направлению между блоками.
		public void RotateBangee (int _NumberKey)
		{
			// Keys 1–4 are copied as the segment direction; any other key leaves the previous
			// direction unchanged.
			switch (_NumberKey)
			{
			case 1:
				DirectionParticleLines = 1;
				break;
			case 2:
				DirectionParticleLines = 2;
				break;
			case 3:
				DirectionParticleLines = 3;
				break;
			case 4:
				DirectionParticleLines = 4;
				break;

			}
		}

	    //Соединение блоков, условия
	    public bool PositionLineMacker (Block _Block, Block _lastBlock)
	    {
		   // Linear scan of lastBlock's neighbours; on a match the neighbour's key becomes the
		   // direction. _lastBlock must be non-null.
		   foreach (KeyValuePair<int, Block> kvp in _lastBlock.Dictin_BesidesBlocks) {
			   Block curBlock = kvp.Value;
			   if (_Block == curBlock) {
				   RotateBangee (kvp.Key);
				   return true;
			   }
		   }
		   return false;
	   }


		/// <summary>
		/// Handles a pointer that skipped diagonally past a corner. It finds the first neighbour of
		/// lastBlock that also neighbours the target and is a free, uncoloured, non-Point block,
		/// and appends that block instead. The target is then an orthogonal neighbour of the new
		/// lastBlock, so a later frame can add it by the normal path.
		/// </summary>
		public void FunctionalForDiagonal(Block _block, Block _lastBlock)
		{
			foreach (KeyValuePair<int, Block> kvp in _lastBlock.Dictin_BesidesBlocks) {
				Block diagBl = kvp.Value;
				if (diagBl.Dictin_BesidesBlocks.ContainsValue (_block)
					&& diagBl.block.tag != "Point" 
					&& diagBl.NumberOfColor == 0
					&& !diagBl.LockedZone) {
					_blockClass = diagBl;
					// Recomputed with the same 5.1 lift as Update, because the substitute is not
					// the block that was hit.
					curZonePosition = new Vector3 (_blockClass.block.transform.position.x, _blockClass.block.transform.position.y + 5.1f, _blockClass.block.transform.position.z); 
					// Called only to set the direction; diagBl came from lastBlock's neighbours,
					// so the match is certain.
					PositionLineMacker (_blockClass, lastBlock);
					InstantiateLines ();
					break;
				}
			}

	}

		public Quaternion ParticleQuaternion()
		{
			// Yaw of a flat segment for each direction: 1 gives 270°, 2 gives 0°, 3 gives 90°, 4
			// gives 180°; anything else gets no rotation.
			switch (DirectionParticleLines)
			{
			case 1:
				return Quaternion.Euler(0f, 270f, 0f);
			case 2:
				return Quaternion.Euler(0f, 0, 0f);
			case 3:
				return Quaternion.Euler(0f, 90, 0f);
			case 4:
				return Quaternion.Euler(0f, 180f, 0f);
			default:
				return Quaternion.Euler(0f, 0, 0f);
			}
		}

		/// <summary>
		/// Picks one of eight rotations pitched by ±23° from two inputs: the current block's Z
		/// angle, matched only at exactly 0, 90, 180 or 270, and whether the direction is 1 (for 0
		/// and 180) or 4 (for 90 and 270). Example: Z 90 with direction 4 gives case 3, Euler(-23,
		/// 180, 0); Z 45 matches nothing and yields no rotation.
		/// </summary>
		public Quaternion BungeeDescentQuaternion()
		{
			int NumberPrefabs = 0;
			// Unity reports localEulerAngles in 0–360, so a −90 slope reads as 270; rounding
			// absorbs float noise before the exact comparisons.
			int angleZ = Mathf.RoundToInt(_blockClass.block.transform.localEulerAngles.z);
			if (angleZ == 0) {
				if (DirectionParticleLines == 1)
				{
					NumberPrefabs = 1;
				}
				else
				{
					NumberPrefabs = 2;
				}
			}
			if (angleZ == 90) {
				if (DirectionParticleLines == 4)
				{
					NumberPrefabs = 3;
				}
				else
				{
					NumberPrefabs = 4;
				}
			}
			if (angleZ == 180) {
				if (DirectionParticleLines == 1)
				{
					NumberPrefabs = 7;
				}
				else
				{
					NumberPrefabs = 8;
				}
			}
			if (angleZ == 270) {
				if (DirectionParticleLines == 4)
				{
					NumberPrefabs = 5;
				}
				else
				{
					NumberPrefabs = 6;
				}
			}

			switch (NumberPrefabs)
			{
			case 1:
				return Quaternion.Euler(23f, 270f, 0f);
			case 2:
				return Quaternion.Euler(-23f, 90f, 0f);
			case 3:
				return Quaternion.Euler(-23f, 180f, 0f);
			case 4:
				return Quaternion.Euler(23f, 0f, 0f);
			case 5:
				return Quaternion.Euler(23f, 180f, 0f);
			case 6:
				return Quaternion.Euler(-23f, 0f, 0f);
			case 7:
				return Quaternion.Euler(-23f, 270f, 0f);
			case 8:
				return Quaternion.Euler(23f, 90f, 0f);
			default:
				return Quaternion.Euler(0f, 0f, 0f);
			}
		}



	    public void InstantiateLines ()
	    {
		    // A line that already joins two points accepts no more blocks.
		    if (LineFinished () == true) {
			    return;
		    }

		    // The segment is spawned before the block is added, so segment indices trail block
		    // keys by one.
		    InstantiateTheBungeeLine ();

		    //заносим точку, в которой стоим
		    curColorPoint._DictinBlocks.Add (curColorPoint._DictinBlocks.Count, _blockClass);

		    //для очистки префабов спрайтов Бунжи
		    if (curColorPoint._DictinBlocks.Count == 2) {
			    RemoveWasteBungeeSprites (curColorPoint, curColorPoint._DictinBlocks [0]);
		    }


		    //my next block
		    _blockClass.bool_ImReady = true;
		    _blockClass.NumberOfColor = curNumberLine;
		    // MyKey stores the block's index in the line so that FindBlock and FindKey can reach
		    // it without a search.
		    _blockClass.MyKey = curColorPoint._DictinBlocks.Count - 1;
		    lastZonePosition = curZonePosition;
		    // Advance the anchor: the next step must neighbour this block.
		    lastBlock = _blockClass;
		    lastBlock.NumberOfColor = curNumberLine;


	    }



	    /// <summary>
	    /// Chooses prefab, position and rotation from the two blocks' "Descent" tags and whether
	    /// their local z positions match. Descent to descent uses the simple prefab tilted by
	    /// BungeeDescentQuaternion and lowered 0.53. Entering a descent uses bungeeDescent_1 or
	    /// bungeeClimb_1, and leaving one uses bungeeClimb_2 or bungeeDescent_2, each yawed by the
	    /// slope's Z angle. Flat steps use the simple prefab facing ParticleQuaternion. Each prefab
	    /// must carry a bungeeParent, whose bungeParent is appended to the line's segment list.
	    /// </summary>
	    public void InstantiateTheBungeeLine ()
	    {
		    GameObject curBungie;
		    if (_blockClass.block.tag == "Descent") {

			    if (lastBlock.block.tag == "Descent") {
				    // A lerp of 0.3277 places the segment about a third of the way from the
				    // previous anchor to this one.
				    curBungie = Instantiate (BungeePrefabs (ListBungeePrefabs.bungeeSimple),
					    Vector3.Lerp (lastZonePosition, curZonePosition, 0.3277f),
					    BungeeDescentQuaternion ());
				    curBungie.transform.position = new Vector3 (curBungie.transform.position.x, curBungie.transform.position.y - 0.53f,
					    curBungie.transform.position.z);
				    bungeeParent parent = curBungie.GetComponent<bungeeParent> ();
				    curColorPoint.ListBungParent.Add (parent.bungeParent);
			    } else if (lastBlock.block.transform.localPosition.z ==
			               _blockClass.block.transform.localPosition.z) 
			    {
				    curBungie = Instantiate (BungeePrefabs (ListBungeePrefabs.bungeeDescent_1),
					    Vector3.Lerp (lastZonePosition, curZonePosition, 0.3277f),
					    Quaternion.Euler (0f, _blockClass.block.transform.localEulerAngles.z, 0f));
				    bungeeParent parent = curBungie.GetComponent<bungeeParent> ();
				    curColorPoint.ListBungParent.Add (parent.bungeParent);
			    }  else 
			    {
				    curBungie = Instantiate (BungeePrefabs (ListBungeePrefabs.bungeeClimb_1),
					    new Vector3 (curZonePosition.x, curZonePosition.y, curZonePosition.z),
					    Quaternion.Euler (0f, _blockClass.block.transform.localEulerAngles.z, 0f));
				    bungeeParent parent = curBungie.GetComponent<bungeeParent> ();
				    curColorPoint.ListBungParent.Add (parent.bungeParent);
			    }
		    } else if (lastBlock.block.tag == "Descent") {
			    if (lastBlock.block.transform.localPosition.z ==
			        _blockClass.block.transform.localPosition.z)
			    {
				    curBungie = Instantiate (BungeePrefabs (ListBungeePrefabs.bungeeClimb_2),
					    new Vector3 (lastZonePosition.x, lastZonePosition.y, lastZonePosition.z),
					    Quaternion.Euler (0f, lastBlock.block.transform.localEulerAngles.z, 0f));
				    bungeeParent parent = curBungie.GetComponent<bungeeParent> ();
				    curColorPoint.ListBungParent.Add (parent.bungeParent);
			    } else 
			    {
				    curBungie = Instantiate (BungeePrefabs (ListBungeePrefabs.bungeeDescent_2),
					    new Vector3 (lastZonePosition.x, lastZonePosition.y, lastZonePosition.z),
					    Quaternion.Euler (0f, lastBlock.block.transform.localEulerAngles.z, 0f));
				    bungeeParent parent = curBungie.GetComponent<bungeeParent> ();
				    curColorPoint.ListBungParent.Add (parent.bungeParent);
			    }

		    } else if (lastZonePosition != curZonePosition) {
			    // A flat step spawns a segment only when the two anchors differ; identical
			    // positions add nothing.
			    curBungie = Instantiate (BungeePrefabs (ListBungeePrefabs.bungeeSimple),
				    Vector3.Lerp (lastZonePosition, curZonePosition, 0.3277f), ParticleQuaternion ());
			    bungeeParent parent = curBungie.GetComponent<bungeeParent> ();
			    curColorPoint.ListBungParent.Add (parent.bungeParent);
		    }
	    }
			/// <summary>
			/// Находим класс текущей точки
			/// </summary>
			public ColorPoint FindCurColorPoint (int _curNumLine)
			{
				// Colour 0 has no colour point; otherwise the number is used as a string key, e.g.
				// 3 looks up "3".
				if (_curNumLine == 0) {
					return null;
				}
				return test._test.Dictin_ColorPoints [_curNumLine.ToString ()];
			}



	    public void WhitePointChangeColor (Block _lastBlock)
	    {
		    // Read before InstantiateLines, which moves lastBlock onto the white point and gives
		    // it the line's colour.
		    int NumbMat = lastBlock.NumberOfColor;
		    InstantiateLines ();
		    // Trims the segment just spawned into the white point, using the block the step came
		    // from.
		    RemoveWasteBungeeSprites (curColorPoint, _lastBlock);

		    // Repaints the white point in the line's colour through index NumbMat of the shared
		    // material and colour lists.
		    _blockClass.render.material = test._test.class_changeColorPoints.ListMaterials [NumbMat];
		    _blockClass.ImWhitePoint = false;
		    _blockClass.PointScript.mySprite.color = test._test.ListColorLines [NumbMat];
		    _blockClass.PointScript.StartPointAnim ();

		    // Any other Point holding this colour but outside this line is turned back to white
		    // (colour 0 and the index-0 visuals), and its label moves to the newly coloured point.
		    foreach (KeyValuePair<string, Block> kvp in test._test.Dictin_Blocks) {
			    Block otherWhitePoint = kvp.Value;
			    if (otherWhitePoint.block.tag != "Point") {
				    continue;
			    }

			    if (otherWhitePoint.NumberOfColor == NumbMat
			        && !curColorPoint._DictinBlocks.ContainsValue (otherWhitePoint)) {
				    otherWhitePoint.NumberOfColor = 0;
				    otherWhitePoint.ImWhitePoint = true;
				    otherWhitePoint.render.material = test._test.class_changeColorPoints.ListMaterials [0];
				    otherWhitePoint.PointScript.mySprite.color = test._test.ListColorLines [0];
				    otherWhitePoint.PointScript.StartPointAnim ();
				    ChangeParentForLabel (_blockClass, otherWhitePoint);
			    }
		    }

		    // Stops extending this line; the finish animation then runs the win check.
		    startLine = false;
		    FinishLineAnimation ();
	    }
	
		public void ChangeParentForLabel (Block mainBlock, Block curBlock)
		{
			// Moves the label only while the first label toggle object is active. The label is
			// reparented under _blockClass.point, moved from curBlock to mainBlock, and posed at
			// local z 0.21 with a 90° Z turn.
			if (MenuCore._Menu_core.ListLabeleOnOff [0].activeSelf == true) {
				Transform thisLabel = curBlock.PointScript.Mylabel;
				thisLabel.transform.parent = _blockClass.point.transform;
				curBlock.PointScript.Mylabel = null;

				mainBlock.PointScript.Mylabel = thisLabel;
				thisLabel.transform.localPosition = new Vector3 (0f, 0f, 0.21f);
				thisLabel.transform.localEulerAngles = new Vector3 (0f, 0f, 90f);
			} 
		}

	    //Проверяем, завершён ли был уровень
	    public void AllColorPointsIsFinished ()
	    {
		    // Counts colours whose line holds two ready Point blocks and compares that count with
		    // the number of pairs. Example: 6 colour points in the level need 3.
		    int numberFinishedPoints = 0;
		    int numberNeedCompletePoints = 0;

		    //Таково условие последнего уровня! Чтобы не знать количество парных разноцветных точек, мы делим его надвое =)
		    numberNeedCompletePoints = test._test.countColorPointsInLevel / 2;
		    foreach (KeyValuePair<string, ColorPoint> kvp in test._test.Dictin_ColorPoints) {
			    int togetherNumb = 0;
			    ColorPoint curColorPoints = kvp.Value;
			    foreach (KeyValuePair<int, Block> bl in curColorPoints._DictinBlocks) {
				    Block curBlockPoints = bl.Value;
				    if (curBlockPoints.block.tag == "Point" && curBlockPoints.bool_ImReady == true) {
					    togetherNumb++;
				    }
				    if (togetherNumb == 2) {
					    numberFinishedPoints++;
				    }
			    }
		    }
		    // Exact equality is required. WinGame fires 0.7 s later, and the IsInvoking test keeps
		    // repeated checks from scheduling it twice.
		    if (numberNeedCompletePoints == numberFinishedPoints) {
			    if (CheckWhitePointInGame () == true) {
				    if (IsInvoking ("WinGame") == false) {
					    Invoke ("WinGame", 0.7f);
				    }
			    } else {
				    if (IsInvoking ("WinGame") == false) {
					    Invoke ("WinGame", 0.7f);
				    }
			    }
		    }
	    }

	    public void WinGame ()
	    {
		    // Calls LoockForAddNew on a new SaveInPlayerPrefs, then clears MenuIsActive so Update
		    // ignores input. It also stops this component's coroutines and opens the win window.
		    SaveInPlayerPrefs _save = new SaveInPlayerPrefs ();
		    _save.LoockForAddNew ();
		    MenuIsActive = false;
		    StopAllCoroutines ();
		    winGameScript.NewWinGameWindow ();
	    }

	    public bool CheckWhitePointInGame ()
	    {
		    // True when any block is both locked and a white point.
		    foreach (KeyValuePair<string, Block> kvp in test._test.Dictin_Blocks) {
			    Block curBlock = kvp.Value;
			    if (curBlock.LockedZone == true && curBlock.ImWhitePoint == true) {
				    return true;
			    }
		    }

		    return false;
	    }

		#region Simple Functions
		public Block SearchBlock (GameObject _go)
		{
			// Linear search by GameObject name; if nothing matches, the previous _blockClass
			// (possibly null) is returned unchanged.
			foreach (KeyValuePair<string, Block> kvp in test._test.Dictin_Blocks) {
				Block NewBlock = kvp.Value;
				if (NewBlock.block.name == _go.name) {
					_blockClass = NewBlock;
					return _blockClass;
				}
			}
			return _blockClass;
		}



	    public bool SameBlockInList (Block _bl, ColorPoint _colPoint)
	    {
		    // Counts how often the block appears in the line. One or two occurrences count as
		    // membership, since a bridge can be appended twice; more returns false.
		    int NumberBlocks = 0;
		    foreach (KeyValuePair<int, Block> kvp in _colPoint._DictinBlocks) {
			    Block BlockInDict = kvp.Value;
			    if (_bl == BlockInDict) {
				    NumberBlocks++;
			    }
		    }
		    if (NumberBlocks == 2 || NumberBlocks == 1) {
			    return true;
		    }
		    return false;
	    }

	    public void FinishLineAnimation ()
	    {
		    MenuCore._Menu_core._audio.LineFinishSound ();
		    // Started by name so that StopAllCoroutines in the clearing methods and WinGame can
		    // cancel it.
		    StartCoroutine ("CoroutineParentMoveFroward");
	    }

	    IEnumerator CoroutineParentMoveFroward ()
	    {
		    // One segment per step after the first, so n blocks give n−1 iterations. For example,
		    // 5 blocks run four MoveForward calls 0.15 s apart before the win check.
		    int MaxIterations = curColorPoint._DictinBlocks.Count - 1;
		    // The local copy keeps the animation on this line even if curColorPoint changes while
		    // it runs.
		    ColorPoint ColorPoint = curColorPoint;
		    for (int i = 0; i < MaxIterations; i++) {
			    if (ColorPoint.ListBungParent.Count > 0) {
				    ColorPoint.ListBungParent [i].bungeParent.MoveForward ();
				    yield return new WaitForSeconds (0.15f);
			    }
		    }
		    AllColorPointsIsFinished ();
	    }

		//Если блок - это цветная точка? возвращаем её. Если мост - то мы должны найти блок заново (она так и не была найдена до сих пор, так как мост не записывается в масив нажатых зон, а потому мы имеем "Sample"). 
		public Block FindBlock (Block _Block, ColorPoint _colorPoint)
		{
		// A bridge is found by scanning the line (null if absent); any other block is read
		// directly at its stored MyKey.
		if (_Block.block.tag == "Bridge") {
			foreach (KeyValuePair<int, Block> kvp in _colorPoint._DictinBlocks) {
				if (_Block == kvp.Value) {
					return kvp.Value;
				}
			}
		} else {
			return _colorPoint._DictinBlocks [_Block.MyKey];
		}

			return null;
		}

		public int FindKey (Block _Block, ColorPoint _colorPoint)
		{
			// For a bridge the second-to-last key is used: with 6 entries it returns 4, matching
			// SearchCondition's bridge step-back case.
			if (_Block.block.tag == "Bridge") {
				return _colorPoint._DictinBlocks.Count - 2;
			}
			return _Block.MyKey;
		}


#endregion


	    /// <summary>
	    /// Cuts the line of the block's colour back so that block is its last entry. Example: 6
	    /// entries (keys 0–5) with the block at key 2 give numbElements = 4. ClearBungeeList fades
	    /// segments 4, 3 and 2 (index 5 does not exist), and the loop removes keys 5, 4 and 3 while
	    /// skipping key 2. Keys 0–2 stay contiguous for the next Add at Count.
	    /// </summary>
	    public void StartClearUpTooThePoint (Block _curBlock)
	    {
		    MenuCore._Menu_core._audio.DestroyLineSound ();
		    // Cancels a running finish animation so it does not keep iterating a line that is
		    // shrinking.
		    StopAllCoroutines ();
		    Block curBlockInCurColorPoint = _curBlock;
		    ColorPoint curPoint = FindCurColorPoint (_curBlock.NumberOfColor);
		    _curBlock = FindBlock (_curBlock, curPoint);
		    int maxKey = curPoint._DictinBlocks.Count - 1;
		    int numbElements = curPoint._DictinBlocks.Count - FindKey (curBlockInCurColorPoint, curPoint);
		    ClearBungeeList (curPoint, maxKey, numbElements);
		    for (int i = 0; i < numbElements; i++) {
			    Block curBlockInList = curPoint._DictinBlocks [maxKey - i];
			    if (i + 1 == numbElements) {
				    continue;
			    }
			    // Points keep their colour so they can start a line again; other blocks are freed
			    // completely.
			    if (curBlockInList.block.tag == "Point") {
				    curBlockInList.bool_ImReady = false;
				    curPoint._DictinBlocks.Remove (maxKey - i);
			    } else {
				    curBlockInList.MyKey = 0;
				    curBlockInList.NumberOfColor = 0;
				    curBlockInList.bool_ImReady = false;
				    curPoint._DictinBlocks.Remove (maxKey - i);
			    }

		    }
	    }

	    /// <summary>
	    /// Wipes the whole line of the block's colour, keeping only that block at key 0 if it is a
	    /// Point. Every other entry loses its ready flag and key, and non-Point blocks also lose
	    /// their colour. All segments fade through AlphaInZero and are dropped. The passed block
	    /// itself is not reset, so for ClearDifferentColorList the following InstantiateLines
	    /// overwrites its colour and key.
	    /// </summary>
	    public void FullCLearList (Block block)
	    {
		    MenuCore._Menu_core._audio.DestroyLineSound ();
		    StopAllCoroutines ();
		    ColorPoint curPoint = FindCurColorPoint (block.NumberOfColor);
		    foreach (KeyValuePair<int, Block> kvp in curPoint._DictinBlocks) {
			    Block blocksInMas = kvp.Value;
			    if (block != blocksInMas) {
				    if (blocksInMas.block.tag == "Point") {
					    blocksInMas.bool_ImReady = false;
					    blocksInMas.MyKey = 0;
				    } else {
					    blocksInMas.bool_ImReady = false;
					    blocksInMas.NumberOfColor = 0;
					    blocksInMas.MyKey = 0;
				    }
			    }
		    }
		    if (curPoint.ListBungParent.Count > 0) {
			    foreach (bungeeParent bungeParent in curPoint.ListBungParent) {
				    bungeParent.AlphaInZero ();
			    }
		    }
		    curPoint.ListBungParent.Clear ();
		    curPoint._DictinBlocks.Clear ();
		    if (block.block.tag == "Point") {
			    curPoint._DictinBlocks.Add (0, block);
		    }
	    }

	    public void ClearBungeeList (ColorPoint _curPoint, int _keyInDiction, int _maxCount)
	    {
		    // Fades and removes _maxCount segments from index _keyInDiction downward, skipping
		    // indices past the list end. Removing from the top keeps the lower indices valid.
		    for (int i = 0; i < _maxCount; i++) {
			    if (_keyInDiction - i > _curPoint.ListBungParent.Count - 1) {
				    continue;
			    }
			    bungeeParent parent = _curPoint.ListBungParent [_keyInDiction - i];
			    parent.AlphaInZero ();
			    _curPoint.ListBungParent.Remove (parent);
		    }
	    }

	    public void LastPointAdd (Block _lastBl)
	    {
		    // Colour point of the block the step came from.
		    ColorPoint curPoint = FindCurColorPoint (_lastBl.NumberOfColor);
		    // A point of a different colour is ignored.
		    if (_blockClass.NumberOfColor != curNumberLine) {
			    return;
		    }
		    // Returning to the line's own start point restarts the line there instead of closing
		    // it.
		    if (curColorPoint._DictinBlocks [0] == _blockClass) {
			    FullCLearList (_blockClass);
			    ParametrForStartWroteLines ();
			    return;
		    }
		    // Otherwise this point closes the line: add it, trim the last segment, then animate.
		    InstantiateLines ();
		    RemoveWasteBungeeSprites (curPoint, _lastBl);
		    FinishLineAnimation ();
		    _blockClass.PointScript.StartPointAnim ();
	    }

	    public void RemoveWasteBungeeSprites (ColorPoint _curPoint, Block _lastBl)
	    {
		    // Hides surplus sprites of a segment; the child count is taken from the last segment.
		    // After a Point, the first segment loses sprites 0–3, and every sprite from 12 on if
		    // this block is also a Point. Otherwise the last segment keeps 16 sprites when it is a
		    // ParentDescent2 instance (Unity appends "(Clone)" on Instantiate), and 12 sprites in
		    // all other cases.
		    bungeeParent parent = _curPoint.ListBungParent [_curPoint.ListBungParent.Count - 1];
		    int numbeChilds = parent.ListLittleSprites.Count;
		    if (_lastBl.block.tag == "Point") {
			    parent = _curPoint.ListBungParent [0];
			    for (int i = 0; i < 4; i++) {
				    parent.ListLittleSprites [i]._bung.gameObject.SetActive (false);
			    }
			    if (_blockClass.block.tag == "Point") {
				    for (int i = 12; i < numbeChilds; i++) {
					    parent.ListLittleSprites [i]._bung.gameObject.SetActive (false);
				    }
			    }
		    } 
		    else if (parent.myTr.name == "ParentDescent2(Clone)") {
			    for (int i = 16; i < numbeChilds; i++) {
				    parent.ListLittleSprites [i]._bung.gameObject.SetActive (false);
			    }
		    } else {
			    for (int i = 12; i < numbeChilds; i++) {
				    parent.ListLittleSprites [i]._bung.gameObject.SetActive (false);
			    }
		    }
	    }
	    public bool LineFinished ()
	    {
		    // True when the line has at least two entries whose first and last are different Point
		    // blocks.
		    if (curColorPoint._DictinBlocks.Count > 1) {
			    int Maxnumb = curColorPoint._DictinBlocks.Count - 1;
			    Block Vtor = curColorPoint._DictinBlocks [Maxnumb];
			    if (curColorPoint._DictinBlocks [0] != Vtor && curColorPoint._DictinBlocks [0].block.tag == "Point" && Vtor.block.tag == "Point") {
				    return true;
			    }
		    }
		    return false;
	    }


	//ПЕРЕКЛЮЧАТЕЛЬ ФУНКЦИЙ
	    public int SearchCondition ()
	    {
		    // Locked blocks, and blocks outside a finished line, are ignored.
		    if (_blockClass.LockedZone || (LineFinished () && !curColorPoint._DictinBlocks.ContainsValue (_blockClass))) {
			    return (int)NameFunctions.NothingTooDoo;
		    }
		    // Points: a white point takes the line's colour, and a coloured point may close the
		    // line.
		    if (_blockClass.block.tag == "Point") {
			    if (_blockClass.ImWhitePoint) {
				    return (int)NameFunctions.WhitePoint;
			    } else {
				    return (int)NameFunctions.LastPointAdd;
			    }
		    } else if (_blockClass.block.tag == "Bridge") {
			    // Stepping back onto the bridge just before the last entry cuts the line back to
			    // it; any other bridge step appends, even when the bridge is already in the line.
			    if (curColorPoint._DictinBlocks.Count > 1) {
				    Block LastBlockBefore = curColorPoint._DictinBlocks [curColorPoint._DictinBlocks.Count - 2];
				    if (_blockClass == LastBlockBefore) {
					    return (int)NameFunctions.ClearLinesUpToThatPointWhereIstand;
				    }
			    }
			    if (SameBlockInList (_blockClass, curColorPoint) == true) {
				    return (int)NameFunctions.Instantiate;
			    }
			    return (int)NameFunctions.Instantiate;

		    } else {
			    // For other blocks: coloured and in this line cuts back to it; coloured by another
			    // line wipes that line and takes the block; uncoloured appends.
			    if (_blockClass.NumberOfColor != 0) {
				    if (curColorPoint._DictinBlocks.ContainsValue (_blockClass)) {
					    return (int)NameFunctions.ClearLinesUpToThatPointWhereIstand;
				    } else {
					    return (int)NameFunctions.ClearDifferentColorList;
				    }
			    } else {
				    return (int)NameFunctions.Instantiate;
			    }
		    }
	    }

	    public void SwitchFunctions (int numberFunction)
	    {
		    // Runs the handler for a NameFunctions code. After a cut-back,
		    // ParametrForStartWroteLines re-anchors lastBlock on the touched block. LastPointAdd
		    // and WhitePointChangeColor receive lastBlock as the block the step came from.
		    switch (numberFunction) {
		    case (int)NameFunctions.NothingTooDoo:
			    return;
		    case (int)NameFunctions.Instantiate:
			    InstantiateLines ();
			    break;
		    case (int)NameFunctions.ClearLine:
			    StartClearUpTooThePoint (_blockClass);
			    break;
		    case (int)NameFunctions.ClearLinesUpToThatPointWhereIstand:
			    StartClearUpTooThePoint (_blockClass);
			    ParametrForStartWroteLines ();
			    break;
		    case (int)NameFunctions.LastPointAdd:
			    LastPointAdd (lastBlock);
			    break;
		    case (int)NameFunctions.WhitePoint:
			    WhitePointChangeColor (lastBlock);
			    break;
		    case (int)NameFunctions.ClearDifferentColorList:
			    FullCLearList (_blockClass);
			    InstantiateLines ();
			    break;
		    }
	    }


	    /// <summary>
	    /// Starts or resumes drawing from _blockClass. The line colour is adopted only when none is
	    /// set or drawing has stopped, and an uncoloured or locked block then returns without
	    /// setting startLine. Otherwise the block becomes the anchor, its colour point is looked
	    /// up, and the block is appended with MyKey equal to its index unless it is already in the
	    /// line.
	    /// </summary>
	    public void ParametrForStartWroteLines ()
	    {
		    if (curNumberLine == 0 || startLine == false) {
			    curNumberLine = _blockClass.NumberOfColor;
		    }
		    if (_blockClass.NumberOfColor == 0 || _blockClass.LockedZone == true) {
			    return;
		    }
		    startLine = true;
		    lastZonePosition = curZonePosition;
		    lastBlock = _blockClass;
		    curColorPoint = FindCurColorPoint (_blockClass.NumberOfColor);
		    if (_blockClass.block.tag == "Point") {
			    _blockClass.PointScript.StartPointAnim ();
		    }

		    if (!curColorPoint._DictinBlocks.ContainsValue (_blockClass)) {
			    curColorPoint._DictinBlocks.Add (curColorPoint._DictinBlocks.Count, _blockClass);
			    _blockClass.MyKey = curColorPoint._DictinBlocks.Count - 1;
		    }
		    _blockClass.bool_ImReady = true;
	    }

    }
