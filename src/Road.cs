/*
 * Scrolls a chain of road segments toward negative z and recycles them. show lays the parts end to
 * end from a start position, and Update moves them each frame by the car's speed. Whenever the
 * front part passes a z threshold, it is moved to the back of the chain. Once hide has been
 * requested, passing parts are counted instead of recycled, and the object deactivates after every
 * part has passed. TimeQueen is a separate fixed-size ring buffer that keeps a running sum for
 * averaging integers.
 */
using UnityEngine;

public class Road : MonoBehaviour
{
    #region Private Constants
    private const float ONE_OVER_TIME_QUEEN_SCALE = 1f / TIME_QUEEN_SCALE;
    private const int TIME_QUEEN_SCALE = 65536;
    #endregion

    #region Private Vaariables
    protected int                   countWaiting        = 0     ;
    protected int                   firstPartIndex      = 0     ;
    protected bool                  isNeedHide          = false ;
    protected bool                  isShow              = false ;
    protected float                 partLength          = 28.0f ;
    #endregion

    #region Public Variables
    public GameObject[]             roadParts                   ;
    public GameObject               tunnelDoor                  ;
    public Road.TimeQueen           timeQueen = new Road.TimeQueen()    ;
    /// <summary>
    /// Reads the first part's renderer on every access, unlike the partLength field, which is only
    /// refreshed in show.
    /// </summary>
    public float PartLength
    {
        get { return ( roadParts[ 0 ].GetComponent<Renderer>().bounds.size.z ) ; }
    }
    #endregion
    #region Public Methods
    public Vector3 getLastAndNextPartPos(){
        // Gives where the part after the last one would sit: with four parts of length 28 and the
        // first at z 0, this is z 112.
        return roadParts[firstPartIndex].transform.position + new Vector3(0,0,roadParts.Length * partLength);
    }

    public virtual void hide( )
    {
        // Only flags the request; Update performs the hide gradually as the remaining parts pass.
        isNeedHide = true ;
    }
    #endregion
    #region Private Methods
    private void debutBreakDelay()
    {
        Debug.Break();
    }

    private void hideImp()
    {
        isShow = false ;
        gameObject.SetActive( false ) ;
    }
    #endregion

    #region Public Methods
    public virtual void show( Vector3 startPos )
    {
         gameObject.SetActive( true ) ;
        
        // Keeps the previous partLength, 28 by default, when the first part has no renderer.
        if(roadParts[ 0 ].GetComponent<Renderer>() != null){
            partLength = roadParts[ 0 ].GetComponent<Renderer>().bounds.size.z;
        }
        for( int i = 0 ; i < roadParts.Length ; i++ )
        {
            roadParts[ i ].transform.position = new Vector3( 0 , 0 , i * partLength ) + startPos ;
        }
         
        // Resetting these state fields lets a hidden road be shown again from a clean state.
        isShow = true               ;
        countWaiting = 0            ;
        isNeedHide = false          ;
        firstPartIndex = 0          ;
    }

    protected virtual void switchPart()
    {
        Transform tfmTemp = roadParts[ firstPartIndex ].transform ;
        // Jumps the front part forward by the length of the whole chain, placing it right behind
        // the last part so the chain stays gapless. With four parts of 28, it moves 112.
        tfmTemp.position += new Vector3( 0 , 0 , roadParts.Length * partLength ) ;
        // Advances the front index cyclically so it keeps naming the part with the lowest z.
        firstPartIndex = ( firstPartIndex + 1 ) % roadParts.Length ;
    }

    void Update()
    {
        if(isShow && GameState.state != GameState.State.UI)
        {
            // When fixed-update mode is on, movement is skipped here, but the threshold check
            // below still runs every frame.
            if(!GameController.isUseFixedUpdate && GameState.state != GameState.State.Pause)
            {
                updatePos() ;
            }

            // With partLength 28, the front part is handled once its z drops below -24.
            if( roadParts[ firstPartIndex ].transform.position.z < -0.5f * partLength + -10 )
            {
                if( !isNeedHide )
                {
                    switchPart();
                }
                else
                {
                    waitHide( ) ;
                }
            }
        }
    }

    protected virtual void updatePos()
    {
        for( int i = 0 ; i < roadParts.Length ; i++ )
        {
            Transform tfmTemp = roadParts[ i ].transform ;
            tfmTemp.position += new Vector3( 0 , 0 , -CarController.carSpeed * MySmoothDeltaTime.deltaTime ) ;
        }
    }

    protected virtual void updatePos2()
    {
        for( int i = 0 ; i < roadParts.Length ; i++ )
        {
            Transform tfmTemp = roadParts[ i ].transform ;
            // Same shift as updatePos but scaled by Time.fixedDeltaTime; Update never calls it.
            tfmTemp.position += new Vector3( 0 , 0 , -CarController.carSpeed * Time.fixedDeltaTime ) ;
        }
    }

    private void waitHide()
    {
        // Steps past the part without moving it, so each part is counted once as it crosses the
        // threshold. After roadParts.Length parts have passed, the whole road is deactivated.
        firstPartIndex = ( firstPartIndex + 1 ) % roadParts.Length ;
        countWaiting++;
        if( countWaiting == roadParts.Length)
        {
            hideImp() ;
        }
    }

    #endregion

    #region time quee class
    /// <summary>
    /// A circular queue over 64 slots indexed with the mask 63, so it holds at most 63 values. sum
    /// tracks the stored values, so an average costs one division.
    /// </summary>
    public class TimeQueen
    {
        #region Public Constants
        public const int BIT_NUMBER = 63      ;
        public const int BIT_NUMBER_COUNT = 7 ;
        #endregion

        #region Private Constants
        private const int MAX_TIME_QUEEN_LENGTH = 64 ;
        #endregion

        #region Public Variables
        public int[] times   = new int[ MAX_TIME_QUEEN_LENGTH ]  ;
        public int head = 0    ;
        public int sum = 0     ;
        public int tail = 0    ;
        #endregion

        #region Public Methods
        public int ave()
        {
            // The count is (tail - head + 64) & 63: with head 60 and tail 3 it is 7, so ave
            // returns sum / 7 in integer division. An empty queue returns 0 instead of dividing by
            // zero.
            return empty() ? 0 : sum / ( ( tail - head + MAX_TIME_QUEEN_LENGTH ) & BIT_NUMBER ) ;
        }

        public void clear()
        {
            sum = tail = head = 0 ;
        }

        public bool empty()
        {
            return tail == head ;
        }

        public int front( int index )
        {
            // Returns the slot before index, wrapping around, so front(0) is 63.
            return index + MAX_TIME_QUEEN_LENGTH - 1 & BIT_NUMBER ;
        }

        public bool full()
        {
            return head == next( tail ) ;
        }

        public void insert( int index )
        {
            // When full, the oldest value at head is dropped and subtracted from sum before the
            // new one is written, so sum keeps matching the stored values.
            if( full() )
            {
                sum -= times[ head ];
                head = next( head ) ;
                times[ tail ] = index ;

                sum += index ;
                tail = next( tail ) ;
            }
            else
            {
                times[ tail ] = index ;
                sum += index ;
                tail = next( tail ) ;
            }
        }

        public int next( int index )
        {
            return index + 1 & BIT_NUMBER ;
        }
        #endregion
    }
    #endregion
}
