/*
 * A road obstacle that closes one side of the road for a random length. show picks the left or
 * right block, chooses how many side boxes to display, and sizes and positions the block and its
 * side collider to match. It also tells AiCreator and the AI controller that only two lanes are
 * open. Update scrolls the obstacle with the car's speed and hides it once its far end passes z
 * -10, which reverses those AI settings. Start builds every side box up front and leaves the
 * object inactive until shown.
 */
using UnityEngine;

public class RoadBlock : RoadEx
{
	#region Public Variables
	public	AiController			aiCtrl = null ;
	public	GameObject[]			blockList = null ;
	public	GameObject[]			blockFrontList = null ;
	public	GameObject[]			blockSidesList = null ;
	public	GameObject[]			boxTemlateList = null ;
	public	GameObject[]			sideColliderList = null ;
	public  GameObject              warningObject_L  ;
	public  GameObject              warningObject_R  ;
	#endregion
	
	#region Private Variables
    /// <summary>
    /// X offsets of the left and right blocks, indexed by blockIndex.
    /// </summary>
    private float[] blockOffsets_X = { -2.3f, 2.3f } ;
	
	private GameObject[] sideBoxes_L = null ;
	private GameObject[] sideBoxes_R = null ;
	
	private const int maxSideBoxCount = 20 ;
	private const int minSideBoxCount = 5 ;
	
	private const float oneSideBoxLength = 3.5f ;
	private const float frontLenth = 13.0f ;
	
	private int blockIndex ;
    int sideBoxCount = 10;
	private float sidesLenth = 0;
	private GameObject warningObjectHandle = null;
	#endregion	
	
    #region Private Methods
	private void correctBlockAxis( float frontLength , float sidesLength , int index)
	{
		// Reads the sidesLenth and frontLenth fields rather than its parameters. Ten boxes give a
		// side length of 35, an offset of (35 - 13) / 2 = 11, and a local z of 79.
		float sideOffset = sidesLenth - frontLenth;
        sideOffset /= 2;
        blockList[ index ].transform.localPosition = new Vector3(blockOffsets_X[index], 0, -sideOffset + 90);
	}
	
	private void correctSideCollider( GameObject sideCollider , float _sideLength)
	{
		Vector3 pos = sideCollider.transform.localPosition ;
		Vector3 scale = sideCollider.transform.localScale ;
		
		// Centers the collider at half the side length and stretches its z scale to that length;
		// for 35 the center is at 17.5.
		sideCollider.transform.localPosition = new Vector3 ( pos.x , pos.y , _sideLength/2 ) ;
		sideCollider.transform.localScale = new Vector3 ( scale.x , scale.y , _sideLength ) ;
	}

    #endregion

    #region Public Methods
    public override bool hide()
	{
		// Stops here when the base hide reports false, leaving the AI settings unchanged.
		if(!base.hide())
		{
			return false ;
		}
		
		AiCreator.isTwoLanes = false ;

        aiCtrl.onRoadBlockExit();

		if( warningObjectHandle != null)
		{
			Destroy( warningObjectHandle ) ;
		}
		
		return true;
	}
	
    private void hideOther( int index )
	{
		for( int i = 0; i < blockList.Length ; i ++ )
		{
			if( index == i )
			{
				blockList[ i ].SetActive(true) ;
			}
			else
			{
                blockList[ i ].SetActive( false ) ;
			}
		}
	}
	
	private void hideOtherBoxes( GameObject[] boxes , int showCount)
	{
		for( int i = 0; i < boxes.Length ; i ++ )
		{
			if( i < showCount )
			{
				boxes[ i ].SetActive(true) ;
			}
			else
			{
				boxes[ i ].SetActive( false ) ;
			}
		}
	}

	public override bool show( Vector3 startPos )
	{
		if(!base.show(startPos))
		{
			return false ;
		}
		
		// Random.Range with ints excludes the upper bound, so blockIndex is 0 or 1; laneType maps
		// 1 to 2, giving AiCreator lane 0 or 2.
		laneType = blockIndex = Random.Range(0 , 2);
        if (laneType == 1) laneType = 2;

		AiCreator.limitLane = laneType;
		AiCreator.isTwoLanes = true ;
		
		// The upper bound is raised by one so that 20 boxes is possible: counts run from 5 to 20,
		// giving side lengths from 17.5 to 70.
		sideBoxCount = Random.Range( minSideBoxCount , maxSideBoxCount+1 ) ;
		sidesLenth = sideBoxCount * oneSideBoxLength ;
		
		length = frontLenth + sidesLenth ;
		// The object sits at the middle of its span: with length 48 it is placed 24 ahead of
		// startPos.z. Update uses the same half length to tell when it has passed.
		base.transform.position = new Vector3( 0 , 0 , startPos.z + 0.5f * length ) ;
		correctBlockAxis( frontLenth , sidesLenth , blockIndex ) ;

		
		correctSideCollider( sideColliderList[ blockIndex ] , sidesLenth ) ;

		
		hideOther( blockIndex ) ;

		// Only the chosen side's box set is updated, and only its first sideBoxCount boxes are
		// shown.
		if( blockIndex == 0 )
		{
			hideOtherBoxes( sideBoxes_L , sideBoxCount ) ;
		}
		else
		{
			hideOtherBoxes( sideBoxes_R , sideBoxCount ) ;
		}

		aiCtrl.onRoadBlockEnter();
		return true ;
	}
	
	void Start()
	{
        sideBoxes_L = new GameObject[ maxSideBoxCount ] ;
		GameObject newBox ;
		for( int i = 0 ; i < maxSideBoxCount ; i++ )
		{
			// Boxes are spaced 3.5 apart, starting 3.5 from the side object's origin, twenty per
			// side, so show only toggles them and never instantiates.
			newBox = Instantiate( boxTemlateList[ 0 ] );
			newBox.transform.parent = blockSidesList[ 0 ].transform ;
			newBox.transform.localPosition = new Vector3( 0 , 0 , oneSideBoxLength* (1 + i ) ) ;
			newBox.SetActive( false ) ;
			sideBoxes_L[ i ] = newBox ;
		}
		
        
		sideBoxes_R = new GameObject[ maxSideBoxCount ] ;
		for( int i = 0 ; i < maxSideBoxCount ; i++ )
		{
			newBox = Instantiate( boxTemlateList[ 1 ] );
			newBox.transform.parent = blockSidesList[ 1 ].transform ;
			newBox.transform.localPosition = new Vector3( 0 , 0 , oneSideBoxLength * (1 + i )) ;
			newBox.SetActive( false ) ;
			sideBoxes_R[ i ] = newBox ;
		}
		
		// Leaves the block inactive until it is shown.
		base.gameObject.SetActive(false) ;
	}

    void Update()
    {
		if(GameState.state != GameState.State.UI)
		{
			if(!GameController.isUseFixedUpdate && GameState.state != GameState.State.Pause)
			{
                transform.position += new Vector3(0, 0, -CarController.carSpeed * MySmoothDeltaTime.deltaTime);
			}
	        // The far end is the position plus half the length; with length 48, the block hides
	        // once its position drops below -34.
	        if( transform.position.z + 0.5f * length < -10f )
	        {
	            hide();
	        }
		}
    }
    #endregion
}
