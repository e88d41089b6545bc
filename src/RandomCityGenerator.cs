/*
 * Builds a grid city as children of this component's object. GenerateRandomCity fills a
 * Collums-by-Rows grid of cell codes, marking every third line as street and their crossings as
 * intersections, with the rest as blocks. It records the grid as a digit string, then places one
 * piece per cell through one of the four Generate methods, drawing a random prefab from the array
 * that matches the current environment and color. Each public Change or Cycle method steps one
 * setting and rebuilds the whole city, while SetupCityOptions only stores settings. Every rebuild
 * first destroys the objects listed in CityGOs, which the Generate methods refill, and resets the
 * naming counters.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomCityGenerator : MonoBehaviour 
{
	/// <summary>
	/// Cached transform of this object; its position is the centre the grid is laid out around, and
	/// it becomes the parent of every placed piece.
	/// </summary>
	private Transform cityTransform;
	/// <summary>
	/// Selects between the Ground and OuterSpace prefab sets; any other value makes
	/// GenerateRandomCity place nothing.
	/// </summary>
	public CityEnvironmentTypes CurrentEnvironment;
	public CityColorTypes CurrentCityColor;
	/// <summary>
	/// Prefab sets for the Normal color on Ground. Each row of fields holds the block, street and
	/// intersection choices for one color and environment, and any array that gets selected must be
	/// assigned and hold at least one prefab, since the Generate methods index into it.
	/// </summary>
	public GameObject[] CityBlocksPrefabs, CityStreetsPrefabs, CityIntersectionsPrefabs;
	public GameObject[] BlueCityBlocksPrefabs, BlueCityStreetsPrefabs, BlueCityIntersectionsPrefabs;
	public GameObject[] RedCityBlocksPrefabs, RedCityStreetsPrefabs, RedCityIntersectionsPrefabs;
	public GameObject[] DarkCityBlocksPrefabs, DarkCityStreetsPrefabs, DarkCityIntersectionsPrefabs;
	public GameObject[] YellowCityBlocksPrefabs, YellowCityStreetsPrefabs, YellowCityIntersectionsPrefabs;
	public GameObject[] WhiteCityBlocksPrefabs, WhiteCityStreetsPrefabs, WhiteCityIntersectionsPrefabs;
	public GameObject[] GrayCityBlocksPrefabs, GrayCityStreetsPrefabs, GrayCityIntersectionsPrefabs;
	/// <summary>
	/// The same three kinds for OuterSpace, where Normal uses these unprefixed arrays just as it
	/// does for Ground.
	/// </summary>
	public GameObject[] SpaceBlocksPrefabs, SpaceStreetsPrefabs, SpaceIntersectionsPrefabs;
	public GameObject[] BlueSpaceBlocksPrefabs, BlueSpaceStreetsPrefabs, BlueSpaceIntersectionsPrefabs;
	public GameObject[] RedSpaceBlocksPrefabs, RedSpaceStreetsPrefabs, RedSpaceIntersectionsPrefabs;
	public GameObject[] DarkSpaceBlocksPrefabs, DarkSpaceStreetsPrefabs, DarkSpaceIntersectionsPrefabs;
	public GameObject[] YellowSpaceBlocksPrefabs, YellowSpaceStreetsPrefabs, YellowSpaceIntersectionsPrefabs;
	public GameObject[] WhiteSpaceBlocksPrefabs, WhiteSpaceStreetsPrefabs, WhiteSpaceIntersectionsPrefabs;
	public GameObject[] GraySpaceBlocksPrefabs, GraySpaceStreetsPrefabs, GraySpaceIntersectionsPrefabs;

	/// <summary>
	/// One int array per outer index i, each Rows long, holding one cell code per grid position;
	/// rebuilt from scratch on every GenerateRandomCity.
	/// </summary>
	List<int[]> CityLayoutGrid;
	/// <summary>
	/// The 13 defaults do not last past Start, which calls UpdateGridSize and so takes the sizes
	/// from CurrentLayoutGridSize, 16 by 16 for the default Huge preset.
	/// </summary>
	public int Rows = 13, Collums = 13;
	public LayoutGridSizeTypes CurrentLayoutGridSize = LayoutGridSizeTypes.Huge_16x16;
	/// <summary>
	/// Per-preset sizes, where x feeds Rows and y feeds Collums after truncation to int, so 4.9
	/// would give 4.
	/// </summary>
	public Vector2 SmallSquareDimensions = new Vector2 (4, 4), MediumSquareDimensions = new Vector2 (8, 8), LargeSquareDimensions = new Vector2 (12, 12), HugeSquareDimensions = new Vector2 (16, 16);
	public SizeTypes CurrentSize;
	/// <summary>
	/// CityScale becomes each piece's localScale, and CityScale.x also sets the spacing between
	/// neighbouring cells on both x and z; at Start it is replaced by the preset matching
	/// CurrentSize.
	/// </summary>
	public Vector3 CityScale = new Vector3 (1, 1, 1), SmallScale = new Vector3 (1, 1, 1), MediumScale = new Vector3 (1.5f, 1.5f, 1.5f), LargeScale = new Vector3 (2, 2, 2);
	/// <summary>
	/// Text form of the last layout: one digit per cell and a newline after each outer index, so a
	/// 4 by 4 grid gives 3113, 2002, 2002 and 3113 on four lines.
	/// </summary>
	public string CityLayoutString = string.Empty;
	/// <summary>
	/// Cell codes written into CityLayoutGrid; 0 already means a block, so these must stay
	/// distinct, nonzero and single-digit for both the dispatch and the one-character-per-cell
	/// layout string to hold.
	/// </summary>
	int cityStreetsVert = 1, cityStreetsHorz = 2, cityIntersection = 3;
	/// <summary>
	/// Every piece placed by the four Generate methods is added here so RemoveOldCity can destroy
	/// it before the next build.
	/// </summary>
	public List<GameObject> CityGOs;
	/// <summary>
	/// Per-kind counters used only in object names; reset at the start of each build so numbering
	/// restarts at 1.
	/// </summary>
	int numberOfIntersectionsGenerated = 0, numberOfHorzStreetsGenerated = 0, numberOfVertStreetsGenerated = 0, numberOfCityBlocksGenerated = 0;


	/// <summary>
	/// Only stores settings and does not rebuild, so the caller must run GenerateRandomCity
	/// afterwards. The preset is applied before the custom sizes so that rowsIn and collumsIn win
	/// when useCustomSettings is true; CityScale is not touched here.
	/// </summary>
	public void SetupCityOptions(CityColorTypes cityColor, CityEnvironmentTypes cityEnviron, LayoutGridSizeTypes cityLayoutSize, bool useCustomSettings, int rowsIn, int collumsIn)
	{
		CurrentCityColor = cityColor;
		CurrentEnvironment = cityEnviron;
		CurrentLayoutGridSize = cityLayoutSize;
		UpdateGridSize();
		if (useCustomSettings) {
			Rows = rowsIn;
			Collums = collumsIn;
		}
	}

	/// <summary>
	/// Swaps Ground and OuterSpace; any other environment value is left as is, though the city is
	/// still rebuilt.
	/// </summary>
	public void ChangeEnvironment()
	{
		if (CurrentEnvironment == CityEnvironmentTypes.Ground) {
			CurrentEnvironment = CityEnvironmentTypes.OuterSpace;
		} else if (CurrentEnvironment == CityEnvironmentTypes.OuterSpace) {
			CurrentEnvironment = CityEnvironmentTypes.Ground;
		}
		GenerateRandomCity ();
	}

	/// <summary>
	/// Gray wraps back to Normal; Green has no prefabs, so cycling skips it.
	/// </summary>
	public void CycleCityColor()
	{
		// A color outside these seven branches is left unchanged, yet the city is still rebuilt,
		// and GenerateRandomCity then places nothing because no prefab branch matches it.
		if (CurrentCityColor == CityColorTypes.Normal) {
			CurrentCityColor = CityColorTypes.Blue;
		} else if (CurrentCityColor == CityColorTypes.Blue) {
			CurrentCityColor = CityColorTypes.Red;
		} else if (CurrentCityColor == CityColorTypes.Red) {
			CurrentCityColor = CityColorTypes.Dark;
		} else if (CurrentCityColor == CityColorTypes.Dark) {
			CurrentCityColor = CityColorTypes.Yellow;
		} else if (CurrentCityColor == CityColorTypes.Yellow) {
			CurrentCityColor = CityColorTypes.White;
		} else if (CurrentCityColor == CityColorTypes.White) {
			CurrentCityColor = CityColorTypes.Gray;
		} else if (CurrentCityColor == CityColorTypes.Gray) {
			CurrentCityColor = CityColorTypes.Normal;
		}
		GenerateRandomCity ();
	}

	public void CycleSquareDimensions()
	{
		// Steps Small to Medium to Large to Huge and back to Small; UpdateGridSize then overwrites
		// Rows and Collums, discarding custom sizes or width and height steps.
		if (CurrentLayoutGridSize == LayoutGridSizeTypes.Small_4x4) {
			CurrentLayoutGridSize = LayoutGridSizeTypes.Medium_8x8;
		} else if (CurrentLayoutGridSize == LayoutGridSizeTypes.Medium_8x8) {
			CurrentLayoutGridSize = LayoutGridSizeTypes.Large_12x12;
		} else if (CurrentLayoutGridSize == LayoutGridSizeTypes.Large_12x12) {
			CurrentLayoutGridSize = LayoutGridSizeTypes.Huge_16x16;
		} else if (CurrentLayoutGridSize == LayoutGridSizeTypes.Huge_16x16) {
			CurrentLayoutGridSize = LayoutGridSizeTypes.Small_4x4;
		}
		// Must run before GenerateRandomCity, which reads Rows and Collums to size the grid.
		UpdateGridSize();
		GenerateRandomCity ();
	}

	/// <summary>
	/// Copies the preset's dimensions into Rows and Collums; an unmatched preset leaves them
	/// unchanged.
	/// </summary>
	void UpdateGridSize()
	{
		if (CurrentLayoutGridSize == LayoutGridSizeTypes.Small_4x4) {
			Rows = (int)SmallSquareDimensions.x;
			Collums = (int)SmallSquareDimensions.y;
		} else if (CurrentLayoutGridSize == LayoutGridSizeTypes.Medium_8x8) {
			Rows = (int)MediumSquareDimensions.x;
			Collums = (int)MediumSquareDimensions.y;
		} else if (CurrentLayoutGridSize == LayoutGridSizeTypes.Large_12x12) {
			Rows = (int)LargeSquareDimensions.x;
			Collums = (int)LargeSquareDimensions.y;
		} else if (CurrentLayoutGridSize == LayoutGridSizeTypes.Huge_16x16) {
			Rows = (int)HugeSquareDimensions.x;
			Collums = (int)HugeSquareDimensions.y;
		}
	}

	/// <summary>
	/// Cycles Small, Medium, Large and back to Small; an unmatched value stays put and keeps the
	/// current scale.
	/// </summary>
	public void ChangeSize()
	{
		if (CurrentSize == SizeTypes.Small) {
			CurrentSize = SizeTypes.Medium;
		} else if (CurrentSize == SizeTypes.Medium) {
			CurrentSize = SizeTypes.Large;
		} else if (CurrentSize == SizeTypes.Large) {
			CurrentSize = SizeTypes.Small;
		}
		// Placement reads CityScale for both spacing and localScale, so it must be refreshed
		// before the rebuild.
		UpdateCityScale ();
		GenerateRandomCity ();
	}

	void UpdateCityScale()
	{
		if (CurrentSize == SizeTypes.Small) {
			CityScale = SmallScale;
		} else if (CurrentSize == SizeTypes.Medium) {
			CityScale = MediumScale;
		} else if (CurrentSize == SizeTypes.Large) {
			CityScale = LargeScale;
		}
	}

	// Use this for initialization
	void Start () 
	{
		// Scale and grid size are derived from CurrentSize and CurrentLayoutGridSize before the
		// first build, so Rows and Collums set earlier, for example through SetupCityOptions with
		// custom sizes, are replaced by the preset here.
		cityTransform = gameObject.transform;
		UpdateCityScale ();
		UpdateGridSize ();
		GenerateRandomCity ();
	}

	/// <summary>
	/// Destroys each listed object and clears the list, or creates the list if it is null, so the
	/// Generate methods always have a list to add to.
	/// </summary>
	void RemoveOldCity()
	{
		if (CityGOs != null) {
			for (int i = 0; i < CityGOs.Count; i++) {
				// Unity's Destroy takes effect after the current update loop, so old and new
				// pieces briefly coexist during a rebuild.
				Destroy(CityGOs[i]);
			}
			CityGOs.Clear ();
		} else{
			CityGOs = new List<GameObject>();
		}
	}

	public void GenerateRandomCity()
	{
		// Public callers can run this before Start has cached the transform, so it is fetched here
		// on demand.
		if (cityTransform == null) {
			cityTransform = gameObject.transform;
		}
		// Runs first so the previous build's objects are gone and CityGOs exists before any piece
		// is added.
		RemoveOldCity ();
		CityLayoutString = string.Empty;
		numberOfCityBlocksGenerated = 0;
		numberOfHorzStreetsGenerated = 0;
		numberOfIntersectionsGenerated = 0;
		numberOfVertStreetsGenerated = 0;
		//Generate one int array of Rows length per collum
		CityLayoutGrid = new List<int[]> ();
		// The outer index i runs over Collums and the inner j over Rows; i is later passed as
		// rowNum and j as collumNum.
		for (int i = 0; i < Collums; i++) {
			int[] arrayInt = new int[Rows];
			CityLayoutGrid.Add (arrayInt);
		}
		//Add streets per 3rd row and collum
		for (int i = 0; i < CityLayoutGrid.Count; i++) {
			// Every cell on a line where i or j is a multiple of 3 becomes a street, and the rest
			// keep the default 0 and become blocks. A size of 3k+1 ends on a street line at both
			// edges: 16 has streets at 0 and 15, while 8 leaves its last line, 7, as blocks after
			// the street at 6.
			for (int j = 0; j < CityLayoutGrid[i].Length; j++) {
				//Add Vert Streets
				if (i % 3 == 0) {
					// On a line where i is a multiple of 3, a crossing with a line where j is a
					// multiple of 3 is an intersection, and anything else is a vertical street.
					if (j % 3 == 0) {
						CityLayoutGrid [i] [j] = cityIntersection;
					} else {
						CityLayoutGrid [i] [j] = cityStreetsVert;
					}
				}
				//Add Horz Streets
				if (j % 3 == 0) {
					// The mirrored test for lines where j is a multiple of 3; where both tests
					// pass it writes the same intersection code again, so the two checks never
					// disagree.
					if (i % 3 == 0) {
						CityLayoutGrid [i] [j] = cityIntersection;
					} else {
						CityLayoutGrid [i] [j] = cityStreetsHorz;
					}
				}
				//Write city string
				CityLayoutString += CityLayoutGrid [i] [j].ToString ();
			}
			CityLayoutString += "\n";
		}
		//Generate City Blocks based on layout
		for (int i = 0; i < CityLayoutGrid.Count; i++) {
			for (int j = 0; j < CityLayoutGrid[i].Length; j++) {
				if (CurrentEnvironment == CityEnvironmentTypes.Ground) {
					if (CityLayoutGrid [i] [j] == cityIntersection) {
						if (CurrentCityColor == CityColorTypes.Normal) {
							GenerateCityIntersection (CityIntersectionsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Blue) {
							GenerateCityIntersection (BlueCityIntersectionsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Red) {
							GenerateCityIntersection (RedCityIntersectionsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Dark) {
							GenerateCityIntersection (DarkCityIntersectionsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Yellow) {
							GenerateCityIntersection (YellowCityIntersectionsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.White) {
							GenerateCityIntersection (WhiteCityIntersectionsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Gray) {
							GenerateCityIntersection (GrayCityIntersectionsPrefabs, i, j);
						}
					} else if (CityLayoutGrid [i] [j] == cityStreetsHorz) {
						if (CurrentCityColor == CityColorTypes.Normal) {
							GenerateCityStreetHorz (CityStreetsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Blue) {
							GenerateCityStreetHorz (BlueCityStreetsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Red) {
							GenerateCityStreetHorz (RedCityStreetsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Dark) {
							GenerateCityStreetHorz (DarkCityStreetsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Yellow) {
							GenerateCityStreetHorz (YellowCityStreetsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.White) {
							GenerateCityStreetHorz (WhiteCityStreetsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Gray) {
							GenerateCityStreetHorz (GrayCityStreetsPrefabs, i, j);
						}
					} else if (CityLayoutGrid [i] [j] == cityStreetsVert) {
						if (CurrentCityColor == CityColorTypes.Normal) {
							GenerateCityStreetVert (CityStreetsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Blue) {
							GenerateCityStreetVert (BlueCityStreetsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Red) {
							GenerateCityStreetVert (RedCityStreetsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Dark) {
							GenerateCityStreetVert (DarkCityStreetsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Yellow) {
							GenerateCityStreetVert (YellowCityStreetsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.White) {
							GenerateCityStreetVert (WhiteCityStreetsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Gray) {
							GenerateCityStreetVert (GrayCityStreetsPrefabs, i, j);
						}
					} else if (CityLayoutGrid [i] [j] == 0) {
						if (CurrentCityColor == CityColorTypes.Normal) {
							GenerateRandomCityBlock (CityBlocksPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Blue) {
							GenerateRandomCityBlock (BlueCityBlocksPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Red) {
							GenerateRandomCityBlock (RedCityBlocksPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Dark) {
							GenerateRandomCityBlock (DarkCityBlocksPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Yellow) {
							GenerateRandomCityBlock (YellowCityBlocksPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.White) {
							GenerateRandomCityBlock (WhiteCityBlocksPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Gray) {
							GenerateRandomCityBlock (GrayCityBlocksPrefabs, i, j);
						}
					}
				} else if (CurrentEnvironment == CityEnvironmentTypes.OuterSpace) {
					if (CityLayoutGrid [i] [j] == cityIntersection) {
						if (CurrentCityColor == CityColorTypes.Normal) {
							GenerateCityIntersection (SpaceIntersectionsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Blue) {
							GenerateCityIntersection (BlueSpaceIntersectionsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Red) {
							GenerateCityIntersection (RedSpaceIntersectionsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Dark) {
							GenerateCityIntersection (DarkSpaceIntersectionsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Yellow) {
							GenerateCityIntersection (YellowSpaceIntersectionsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.White) {
							GenerateCityIntersection (WhiteSpaceIntersectionsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Gray) {
							GenerateCityIntersection (GraySpaceIntersectionsPrefabs, i, j);
						}
					} else if (CityLayoutGrid [i] [j] == cityStreetsHorz) {
						if (CurrentCityColor == CityColorTypes.Normal) {
							GenerateCityStreetHorz (SpaceStreetsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Blue) {
							GenerateCityStreetHorz (BlueSpaceStreetsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Red) {
							GenerateCityStreetHorz (RedSpaceStreetsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Dark) {
							GenerateCityStreetHorz (DarkSpaceStreetsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Yellow) {
							GenerateCityStreetHorz (YellowSpaceStreetsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.White) {
							GenerateCityStreetHorz (WhiteSpaceStreetsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Gray) {
							GenerateCityStreetHorz (GraySpaceStreetsPrefabs, i, j);
						}
					} else if (CityLayoutGrid [i] [j] == cityStreetsVert) {
						if (CurrentCityColor == CityColorTypes.Normal) {
							GenerateCityStreetVert (SpaceStreetsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Blue) {
							GenerateCityStreetVert (BlueSpaceStreetsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Red) {
							GenerateCityStreetVert (RedSpaceStreetsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Dark) {
							GenerateCityStreetVert (DarkSpaceStreetsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Yellow) {
							GenerateCityStreetVert (YellowSpaceStreetsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.White) {
							GenerateCityStreetVert (WhiteSpaceStreetsPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Gray) {
							GenerateCityStreetVert (GraySpaceStreetsPrefabs, i, j);
						}
					} else if (CityLayoutGrid [i] [j] == 0) {
						if (CurrentCityColor == CityColorTypes.Normal) {
							GenerateRandomCityBlock (SpaceBlocksPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Blue) {
							GenerateRandomCityBlock (BlueSpaceBlocksPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Red) {
							GenerateRandomCityBlock (RedSpaceBlocksPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Dark) {
							GenerateRandomCityBlock (DarkSpaceBlocksPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Yellow) {
							GenerateRandomCityBlock (YellowSpaceBlocksPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.White) {
							GenerateRandomCityBlock (WhiteSpaceBlocksPrefabs, i, j);
						} else if (CurrentCityColor == CityColorTypes.Gray) {
							GenerateRandomCityBlock (GraySpaceBlocksPrefabs, i, j);
						}
					}
				}
			}
		}


	}


	/// <summary>
	/// Grid indices are shifted by half the grid size so the city is centred on this object; rowNum
	/// runs over Collums and collumNum over Rows, so with 16 of each, 0 becomes -8 and 15 becomes 7.
	/// </summary>
	void GenerateCityIntersection(GameObject[] goPrefabList, int rowNum, int collumNum)
	{
		rowNum -= Collums / 2;
		collumNum -= Rows / 2;
		numberOfIntersectionsGenerated++;
		// Higher indices land at lower x and z: with a 16 by 16 grid at scale 1, cell (0,0) sits
		// at this object's position plus (8, 0, 8) and cell (15,15) at its position minus (7, 0,
		// 7). The y coordinate is fixed at 0 in world space rather than taken from this object.
		Vector3 PosVector = new Vector3 (cityTransform.position.x - rowNum * CityScale.x, 0, cityTransform.position.z - collumNum * CityScale.x);
		//Instantiate a random prefab from the list passed in
		int GOpickInt = UnityEngine.Random.Range (0, goPrefabList.Length - 1);
		// Range with int arguments excludes its maximum, so the first draw gives 0 to Length-2,
		// and a hit on Length-2 moves to the last index half the time. With 4 prefabs, indices 0
		// and 1 each come up 1/3 of the time and indices 2 and 3 each 1/6; with 1 prefab the draw
		// is 0 and this branch is skipped.
		if (GOpickInt == goPrefabList.Length - 2) {
			if (UnityEngine.Random.Range(0, 100) < 50) {
				GOpickInt += 1;
			}
		}
		// Keeps the index no higher than the last element.
		if (GOpickInt >= goPrefabList.Length) {
			GOpickInt -= 1;
		}
		// Intersections are placed with no rotation.
		GameObject CitySlice = Instantiate (goPrefabList [GOpickInt], PosVector, Quaternion.identity);
		// Setting parent keeps the world position computed above, and the localScale assigned next
		// is relative to this object, so the piece's final size is CityScale multiplied by this
		// object's own scale.
		CitySlice.transform.parent = cityTransform;
		// Names carry the shifted indices, for example CityIntersection_1_-8R -8C for the first
		// cell of a 16 by 16 grid.
		CitySlice.name = "CityIntersection_" + numberOfIntersectionsGenerated.ToString() + "_" + rowNum.ToString() + "R " + collumNum.ToString() + "C ";
		CitySlice.transform.localScale = CityScale;
		CityGOs.Add (CitySlice);
	}

	/// <summary>
	/// Same placement and prefab draw as GenerateCityIntersection, but the piece is turned 90
	/// degrees about Y so a street prefab runs along the other axis.
	/// </summary>
	void GenerateCityStreetHorz(GameObject[] goPrefabList, int rowNum, int collumNum)
	{
		rowNum -= Collums / 2;
		collumNum -= Rows / 2;
		numberOfHorzStreetsGenerated++;
		Vector3 RotVector = new Vector3 (0, 90, 0);
		Quaternion newRot = Quaternion.Euler (RotVector);
		Vector3 PosVector = new Vector3 (cityTransform.position.x - rowNum * CityScale.x, 0, cityTransform.position.z - collumNum *  CityScale.x);

		//Instantiate a random prefab from the list passed in
		int GOpickInt = UnityEngine.Random.Range (0, goPrefabList.Length - 1);
		if (GOpickInt == goPrefabList.Length - 2) {
			if (UnityEngine.Random.Range(0, 100) < 50) {
				GOpickInt += 1;
			}
		}
		if (GOpickInt >= goPrefabList.Length) {
			GOpickInt -= 1;
		}
		GameObject CitySlice = Instantiate (goPrefabList [GOpickInt], PosVector, newRot);
		CitySlice.transform.parent = cityTransform;
		CitySlice.name = "CityStreetHorz_" + numberOfHorzStreetsGenerated.ToString() + "_" + rowNum.ToString() + "R " + collumNum.ToString() + "C ";
		CitySlice.transform.localScale = CityScale;
		CityGOs.Add (CitySlice);
	}

	/// <summary>
	/// Identical to GenerateCityStreetHorz except for a zero rotation, which leaves the street
	/// prefab in its authored orientation.
	/// </summary>
	void GenerateCityStreetVert(GameObject[] goPrefabList, int rowNum, int collumNum)
	{
		rowNum -= Collums / 2;
		collumNum -= Rows / 2;
		numberOfVertStreetsGenerated++;
		Vector3 RotVector = new Vector3 (0, 0, 0);
		Quaternion newRot = Quaternion.Euler (RotVector);
		Vector3 PosVector = new Vector3 (cityTransform.position.x - rowNum * CityScale.x, 0, cityTransform.position.z - collumNum * CityScale.x);

		//Instantiate a random prefab from the list passed in
		int GOpickInt = UnityEngine.Random.Range (0, goPrefabList.Length - 1);
		if (GOpickInt == goPrefabList.Length - 2) {
			if (UnityEngine.Random.Range(0, 100) < 50) {
				GOpickInt += 1;
			}
		}
		if (GOpickInt >= goPrefabList.Length) {
			GOpickInt -= 1;
		}
		GameObject CitySlice = Instantiate (goPrefabList [GOpickInt], PosVector, newRot);
		CitySlice.transform.parent = cityTransform;
		CitySlice.name = "CityStreetVert_" + numberOfVertStreetsGenerated.ToString() + "_" + rowNum.ToString() + "R " + collumNum.ToString() + "C ";
		CitySlice.transform.localScale = CityScale;
		CityGOs.Add (CitySlice);
	}

	/// <summary>
	/// Places a block with a random quarter-turn about Y; in OuterSpace, 25 of the 100 possible
	/// rolls also turn it 180 degrees about Z, so about a quarter of the blocks end up upside down.
	/// </summary>
	void GenerateRandomCityBlock(GameObject[] goPrefabList, int rowNum, int collumNum)
	{
		rowNum -= Collums / 2;
		collumNum -= Rows / 2;
		numberOfCityBlocksGenerated++;
		// Range(1, 5) on ints returns 1 to 4, so blocks face -90, 0, 90 or 180 degrees.
		float RotVy = UnityEngine.Random.Range (1, 5);
		float RotVz = 0;
		int rotInt = (int)RotVy;
		if (rotInt == 1) {
			RotVy = -90;
		} else if (rotInt == 2) {
			RotVy = 0;
		} else if (rotInt == 3) {
			RotVy = 90;
		} else if (rotInt == 4) {
			RotVy = 180;
		}
		if (CurrentEnvironment == CityEnvironmentTypes.OuterSpace) {
			if (UnityEngine.Random.Range (0, 100) < 25) {
				RotVz = 180;
			}
		}
		Vector3 RotVector = new Vector3 (0, RotVy, RotVz);
		Quaternion newRot = Quaternion.Euler (RotVector);
		Vector3 PosVector = new Vector3 (cityTransform.position.x - rowNum * CityScale.x, 0, cityTransform.position.z - collumNum * CityScale.x);

		//Instantiate a random prefab from the list passed in
		int GOpickInt = UnityEngine.Random.Range (0, goPrefabList.Length - 1);
		if (GOpickInt == goPrefabList.Length - 2) {
			if (UnityEngine.Random.Range(0, 100) < 50) {
				GOpickInt += 1;
			}
		}
		if (GOpickInt >= goPrefabList.Length) {
			GOpickInt -= 1;
		}
		GameObject CitySlice = Instantiate (goPrefabList[GOpickInt], PosVector, newRot);
		CitySlice.transform.parent = cityTransform;
		// Unlike the other pieces, block names also carry the chosen prefab index, for example
		// CityBlock2_5_-7R -6C.
		CitySlice.name = "CityBlock" + GOpickInt.ToString() + "_" + numberOfCityBlocksGenerated.ToString ()  + "_" + rowNum.ToString() + "R " + collumNum.ToString() + "C ";
		CitySlice.transform.localScale = CityScale;
		CityGOs.Add (CitySlice);
	}

	/// <summary>
	/// Changes Rows, the length of each inner array, which is laid out along z through collumNum;
	/// CurrentLayoutGridSize is not updated, so the next CycleSquareDimensions resets it.
	/// </summary>
	public void ChangeCityWidth()
	{
		// Width steps 3, 6, ..., 21, then wraps to 3. Starting from 13 it goes 16, 19, then 3.
		if (Rows < 19) {
			Rows += 3;
		} else {
			Rows = 3;
		}
		GenerateRandomCity ();
	}

	/// <summary>
	/// Same stepping applied to Collums, the number of inner arrays, which is laid out along x;
	/// from the Huge preset's 16 it goes to 19, then 3, 6 and so on.
	/// </summary>
	public void ChangeCityHeight()
	{
		if (Collums < 19) {
			Collums += 3;
		} else {
			Collums = 3;
		}
		GenerateRandomCity ();
	}
	
}
