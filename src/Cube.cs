/*
 * Runs one tile of a grid puzzle. The tile's role (start, end, blocker, twister, teleporter,
 * diagonal) comes from inspector flags and is set up once in StartCheck. The head is the tile
 * whose cubePosition equals the GC component's position, and clicks are judged against it. A click
 * along a straight line makes RowFlip walk from the head by raycasts, stamping each tile with GC's
 * position. A click back onto the trail makes EraseSum and CheckSum verify the run before Unflip
 * clears it. Tiles share GC's position, targetPosition, moves, cubesChecked, eraseSum and
 * levelComplete, and after each move ClickFixOn or ClickFixDiagonal recomputes which tiles can be
 * clicked.
 */
using UnityEngine;

public class Cube : MonoBehaviour {
    
    public GameObject teleporterEffect;
    /// <summary>
    /// Set only on a first click of this tile; a repeated click measures its half-second wait from
    /// this value.
    /// </summary>
    private float timeSwiped;
    public bool cubeStopOne;
    public bool cubeStopTwo;
    public bool cubeStopThree;
    public bool cubeStopFour;
    public bool cubeStopFive;
    public AudioClip twistSound;
    /// <summary>
    /// True once the tile is part of the trail; RowFlip, diagonal clicks and Teleport set it, and
    /// Unflip and UnflipTeleport clear it.
    /// </summary>
    public bool flipped;
    public bool diagonal;
    public bool startCube;
    public bool endCube;
    private bool endCubeNext;
    public bool teleporter;
    public bool blocker;
    /// <summary>
    /// Set by SetClickable along the straight lines leading away from the head, and cleared on
    /// every tile by SetUnclickable before each recomputation.
    /// </summary>
    public bool clickable;
    /// <summary>
    /// Set only by ClickFixDiagonal for corner neighbours of a diagonal head; Clicked tests it
    /// before clickable.
    /// </summary>
    public bool diagonallyClickable;
    /// <summary>
    /// Order number on the trail, copied from GC's position when the tile is flipped. The start
    /// cube gets 0, other unstamped tiles 999, and end and blocker tiles 1000. The head is found by
    /// comparing this with GC's position.
    /// </summary>
    public int cubePosition;
    /// <summary>
    /// Most methods refetch this array before looping over it, so it reflects the tiles tagged Cube
    /// at that moment.
    /// </summary>
    public GameObject[] cubes;

    /// <summary>
    /// Destination that Twist gives each of the eight ring tiles; LerpTwist moves toward it while
    /// lerping is true.
    /// </summary>
    public Vector3 newPosition = Vector3.zero;
    /// <summary>
    /// Accumulated interpolation factor; Update puts it back to 0 whenever lerping is false, so
    /// every twist move starts from zero.
    /// </summary>
    float lerpPosition;
    public float lerpTime;
    public bool lerping;

    
    /// <summary>
    /// Assigned in StartCheck by scene lookup; every method that reads GC relies on this tile's
    /// Start having run.
    /// </summary>
    private GameObject GC;
    
    /// <summary>
    /// blockColor marks blockers; currentColor is used for trail and start tiles that are not the
    /// head and for all trail tiles on a win; selectedColor marks the head.
    /// </summary>
    private Color blockColor = new Color(0.3f,0.3f,0.3f,1);
    public Color currentColor = new Color(1,0.75f,0.2f,1);
    private Color selectedColor = new Color(1,0.6f,0.1f,1);
    private bool allClicked;
    
    public bool twister;
    /// <summary>
    /// Set on the tile the player clicked to erase back to; EraseSum and Unflip stop their walks at
    /// the tile carrying it, and every reset clears it on all tiles.
    /// </summary>
    public bool unclicked;
    
    public Sprite teleport;
    public Sprite sun;
    public Sprite diagonalSprite;
    public Sprite moon;
    public Sprite normal;
    public Sprite buttonDown;
    public AudioClip click;
    /// <summary>
    /// Marks the most recently clicked tile; a click on another tile clears it there, so only
    /// repeated clicks on one tile reach the teleporter undo branch.
    /// </summary>
    public bool swiped;
    
    public GameObject winEffect;
    /// <summary>
    /// Once true, Update spawns winEffect on trail tiles in turn, one per delay seconds, counting
    /// cubeEffects down from the head's number.
    /// </summary>
    private bool winEffects;
    private float effectStamp;
    private float delay = .06f;
    /// <summary>
    /// Set when any tile is still lerping, which blocks a new twist; it is cleared again in the
    /// same click.
    /// </summary>
    private bool anyTwist;
    
    public Sprite twisty;
    
    private int cubeEffects;
    /// <summary>
    /// Set by Twist so that Update re-selects the head 0.05 seconds after the twist.
    /// </summary>
    private bool twisted;
    private float twistedTime;
    
    private GameObject moveCounter;

	void Start () {
	    if (Application.loadedLevel != Application.levelCount - 2)
	    {
	        moveCounter = GameObject.Find("MoveCount");
	    }
        // A lower sorting order draws this tile's particles beneath renderers with a higher order
        // in the same sorting layer.
        particleSystem.renderer.sortingOrder = -3;
        cubes = GameObject.FindGameObjectsWithTag("Cube");
        // StartCheck assigns GC and applies the first matching role flag only, in the order
        // flipped, diagonal, start, twister, teleporter, end, blocker, so a tile with several
        // flags gets the earliest one's setup.
        StartCheck();
	}
	
	void Update () {
        // While lerping, LerpTwist advances this tile along its twist move each frame.
        if (lerping ){
            LerpTwist();
        }
        if (!lerping ){
            lerpPosition = 0;
        }
        // Time-gated to one pass per delay interval. cubeEffects is decremented inside the loop,
        // so a tile numbered one lower that comes later in the array fires in the same pass.
        // Example: cubeEffects 5, tile 5 fires, then tile 4 too if it follows in cubes.
        if (winEffects && effectStamp  + delay  < Time.time  ){
            for (int i = 0; i < cubes.Length; i++        ){
                if (cubes[i].GetComponent<Cube>().cubePosition == cubeEffects          ){
                    Instantiate (winEffect ,cubes[i].transform.position ,cubes[i].transform.rotation );
                    cubeEffects --;
                    effectStamp = Time.time ;
                }
            }
        }
        // Only the twister that ran Twist has twisted set; 0.05 seconds later it re-selects the
        // tile at GC's position so the click flags are recomputed.
        if (twister && twisted  && twistedTime  + .05f  < Time.time  ){
	        ClickFixOff (  );
            twisted  = false  ;
	    }
	}
	
	/// <summary>
	/// Handles a click on this tile by branching first on swiped, then on this tile's role and how
	/// it relates to the head.
	/// </summary>
	public void Clicked(){
        
        // A first click: every tile at another world position loses swiped and gets its twister
        // sprite back from buttonDown, so this tile becomes the only swiped one.
        if (!swiped ){
            timeSwiped = Time.time ;
            // create a family of cubes
            cubes = GameObject.FindGameObjectsWithTag("Cube");
            // loop through the family and unswipe every other one 
            for (int j = 0; j < cubes.Length; j++) {
                // Tiles are compared by world position, which skips this tile itself.
                if (cubes[j].transform.position != transform.position ){
                    cubes[j].gameObject.GetComponent<Cube>().swiped = false ;
                    if (cubes[j].GetComponent<Cube>().twister){
                        cubes[j].GetComponent<SpriteRenderer>().sprite = twisty;
                    }
                }
            }
            // set my swiped to true 
            swiped = true ;
            
            // normal cube flip operations 
            // unless endcube or blocker cube or swiped
            if (!endCube && !blocker){
                // A twister never flips; it rotates its eight neighbours, but only if no tile is
                // still moving from an earlier twist.
                if (twister){
                    GetComponent<SpriteRenderer>().sprite = buttonDown;
                     for (int k = 0; k < cubes.Length; k++) {
                        if (cubes[k].GetComponent<Cube>().lerping ){
                            anyTwist = true;
                        }
                    }
                    if (!anyTwist){
                        audio.clip = twistSound;
                        audio.Play();
                        Twist();
                    }
                    else{
                        // anyTwist is a field, so it has to be cleared here or it would block
                        // every later twist.
                        anyTwist = false;
                    }
                }
                // unflipped tiles count
                else if (!flipped && diagonallyClickable  ){
                    // A fresh tile that ClickFixDiagonal offered becomes the next trail tile
                    // directly, without a row walk.
                    audio.clip = click;
                    audio.Play();
                    particleSystem.Play();

                        // A teleporter stamps itself and its partner and makes the partner the
                        // head inside Teleport.
                        if (teleporter){
                            GC.GetComponent<GC>().moves ++;
                            GC.GetComponent<GC>().UpdateMovecounter();
                            Teleport();
                            print("teleportd");
                        }
                        else{
                            // Each move adds to GC's moves and calls UpdateMovecounter; undo steps
                            // are counted the same way.
                            GC.GetComponent<GC>().moves ++;
                            GC.GetComponent<GC>().UpdateMovecounter();
                            // TickUp runs before the stamp so this tile takes GC's updated
                            // position. ClickFixOn then makes it the head, delegating to
                            // ClickFixDiagonal if the tile is itself diagonal.
                            flipped = true;
                            GC.gameObject.GetComponent<GC>().TickUp ();
                            cubePosition = GC.gameObject.GetComponent<GC>().position  ;
                            GameObject.Find("Follower").transform.position = transform.position ;
                            ClickFixOn (  );
                        }
                        
                }
                else if (!flipped && clickable ){
                    // A straight-line click finds the head, adds the head-to-tile distance to
                    // targetPosition, and lets RowFlip walk from the head toward this tile.
                    particleSystem.Play();
                    audio.clip = click;
                    audio.Play();

                    // create a cube family
                    cubes = GameObject.FindGameObjectsWithTag("Cube");
                    // loop through cube family
                        for (int k = 0; k < cubes.Length; k++) {
                            // if this cubes targets gc's position
                            if (cubes[k].gameObject.GetComponent<Cube>().cubePosition == GC.gameObject.GetComponent<GC>().position ){
                                // if the other cube is clickable because it's to the left
                                if (cubes[k].gameObject.transform.position.x > transform.position.x  ){
                                    // x is tested before z, so a head that differs in both axes is
                                    // treated as a horizontal click. The float gap is cast to int,
                                    // which truncates. Example: head at x 5 and this tile at x 2
                                    // raise targetPosition by 3, and the walk runs left.
                                    print("clicked to the left");
                                    // flip tiles
                                    GC.gameObject.GetComponent<GC>().targetPosition += (int)(cubes[k].gameObject.transform.position.x - transform.position.x);
                                    cubes[k].gameObject.GetComponent<Cube>().RowFlip(Vector3.left);
                                    // Only the first tile carrying GC's position is used; break
                                    // ends the search.
                                    break;
                                }
                                // if the other cube is clickable because it's to the right
                                else if (cubes[k].gameObject.transform.position.x < transform.position.x  ){
                                    GC.gameObject.GetComponent<GC>().targetPosition += (int)(transform.position.x - cubes[k].gameObject.transform.position.x);
                                    print("clicked to the right");
                                    cubes[k].gameObject.GetComponent<Cube>().RowFlip(Vector3.right);
                                    break;
                                }
                                // if the other cube is clickable because it's below
                                else if (cubes[k].gameObject.transform.position.z > transform.position.z  ){
                                    // Vector3.back is negative z, so a head with larger z walks
                                    // back toward this tile.
                                    GC.gameObject.GetComponent<GC>().targetPosition += (int)(cubes[k].gameObject.transform.position.z - transform.position.z);
                                    print("clicked downward");
                                    cubes[k].gameObject.GetComponent<Cube>().RowFlip(Vector3.back);
                                    break;
                                }
                                // if the other cube is clickable because it's above
                                else if (cubes[k].gameObject.transform.position.z < transform.position.z  ){
                                    GC.gameObject.GetComponent<GC>().targetPosition += (int)(transform.position.z - cubes[k].gameObject.transform.position.z);
                                    print("clicked upward");
                                    cubes[k].gameObject.GetComponent<Cube>().RowFlip(Vector3.forward);
                                    break;
                                }                        
                            }
                        }
                }
                else if (cubePosition == GC.gameObject.GetComponent<GC>().position - 1 && diagonal  ){
                    audio.clip = click;
                    audio.Play();
                    particleSystem.Play();
                    for (int k = 0; k < cubes.Length; k++) {
                        if (cubes[k].GetComponent<Cube>().cubePosition == GC.GetComponent<GC>().position ){
                            // incriment movecount and UpdateMoveCounter
                            GC.GetComponent<GC>().moves ++;
                            GC.GetComponent<GC>().UpdateMovecounter();
                            // The old head returns to a fresh tile: white, unflipped, cubePosition
                            // 999, with TickDown reversing its TickUp.
                            cubes[k].renderer.material.color = Color.white;
                            cubes[k].GetComponent<Cube>().flipped = false;
                            cubes[k].GetComponent<Cube>().cubePosition = 999;
                            GC.gameObject.GetComponent<GC>().TickDown ();
                            // set follower to am position
                            GameObject.Find("Follower").transform.position = transform.position ;
                            // ClickFixDiagonal runs on this tile, not on the cleared one, so
                            // corner moves are offered from here.
                            ClickFixDiagonal();
                            break;
                        }
                    }
                }
                // flipped OR astart tiles
                else if (cubePosition != GC.gameObject.GetComponent<GC>().position ){
                    // Clicking an earlier trail tile or the start tile tries to erase the trail
                    // back to it: this tile is marked unclicked, and EraseSum walks from the head
                    // toward it.
                    if (flipped || startCube  ){
                        particleSystem.Play();
                        unclicked = true ;
                        // create a cube family
                        cubes = GameObject.FindGameObjectsWithTag("Cube");
                        for (int k = 0; k < cubes.Length; k++) {
                            if (cubes[k].gameObject.GetComponent<Cube>().cubePosition == GC.gameObject.GetComponent<GC>().position ){
                                // if the other cube is clickable because it's to the left
                                if (cubes[k].gameObject.transform.position.x > transform.position.x  ){
                                    print("clicked to the left");
                                    // EraseSum runs on the head, and direction points from the
                                    // head toward this tile.
                                    cubes[k].gameObject.GetComponent<Cube>().EraseSum(Vector3.left);
                                    break;
                                }
                                // if the other cube is clickable because it's to the right
                                else if (cubes[k].gameObject.transform.position.x < transform.position.x  ){
                                    print("clicked to the right");
                                    cubes[k].gameObject.GetComponent<Cube>().EraseSum(Vector3.right);
                                    break;
                                }
                                // if the other cube is clickable because it's below
                                else if (cubes[k].gameObject.transform.position.z > transform.position.z  ){
                                    print("clicked downward");
                                    cubes[k].gameObject.GetComponent<Cube>().EraseSum(Vector3.back);
                                    break;
                                }
                                // if the other cube is clickable because it's above
                                else if (cubes[k].gameObject.transform.position.z < transform.position.z  ){
                                    print("clicked upward");
                                    cubes[k].gameObject.GetComponent<Cube>().EraseSum(Vector3.forward);
                                    break;
                                }                        
                            }
                        }
                    }
                }
            }
            // cube is the end cube
            else if (endCube  ){
                // The end cube is finished either from a diagonal head or in a straight line. In
                // the straight case targetPosition is raised by the gap, as for a normal click,
                // before CountCompletion counts the tiles in between.
                print("did end");
                cubes = GameObject.FindGameObjectsWithTag("Cube");
                for (int k = 0; k < cubes.Length; k++) {
                    if (cubes[k].GetComponent<Cube>().cubePosition == GC.GetComponent<GC>().position ){
                        // After a diagonal head, the finish is only allowed if ClickFixDiagonal
                        // marked this end cube diagonally clickable; no row is walked.
                        if (cubes[k].GetComponent<Cube>().diagonal){
                            if(diagonallyClickable) {
                                CompletionCheckDiagonal();
                            }
                        }
                        else {
                        if (cubes[k].gameObject.transform.position.x > transform.position.x && !cubes[k].GetComponent<Cube>().diagonal ){
                                    GC.gameObject.GetComponent<GC>().targetPosition += (int)(cubes[k].gameObject.transform.position.x - transform.position.x);
                                    cubes[k].gameObject.GetComponent<Cube>().CountCompletion(Vector3.left);
                                    break;
                                }
                                else if (cubes[k].gameObject.transform.position.x < transform.position.x  ){
                                    GC.gameObject.GetComponent<GC>().targetPosition += (int)(transform.position.x - cubes[k].gameObject.transform.position.x);
                                    cubes[k].gameObject.GetComponent<Cube>().CountCompletion(Vector3.right);
                                    break;
                                }
                                else if (cubes[k].gameObject.transform.position.z > transform.position.z  ){
                                    GC.gameObject.GetComponent<GC>().targetPosition += (int)(cubes[k].gameObject.transform.position.z - transform.position.z);
                                    cubes[k].gameObject.GetComponent<Cube>().CountCompletion(Vector3.back);
                                    break;
                                }
                                else if (cubes[k].gameObject.transform.position.z < transform.position.z  ){
                                    GC.gameObject.GetComponent<GC>().targetPosition += (int)(transform.position.z - cubes[k].gameObject.transform.position.z);
                                    cubes[k].gameObject.GetComponent<Cube>().CountCompletion(Vector3.forward);
                                    break;
                                }
                        }
                    }
                }
            }
        }
        // this cube is swiped
        else if (swiped && Time.time >= timeSwiped + .5f  && teleporter && cubePosition == GC.gameObject.GetComponent<GC>().position  ){
            GC.GetComponent<GC>().moves ++;
            GC.GetComponent<GC>().UpdateMovecounter();
            particleSystem.Play();
            audio.clip = click;
            audio.Play();
            UnflipTeleport();
        }
    }
    
    /// <summary>
    /// Walks from the head along direction. Each tile adds its cubePosition to eraseSum and one to
    /// cubesChecked, before the test, so the target's own number is included. The walk stops at the
    /// tile marked unclicked. If the ray runs out first, or the sums disagree, all unclicked flags
    /// and both counters are reset and nothing is unflipped.
    /// </summary>
    public void EraseSum(Vector3 direction){
        GC.gameObject.GetComponent<GC>().eraseSum += cubePosition ;
        GC.gameObject.GetComponent<GC>().cubesChecked ++ ;
        if (!unclicked ){
            RaycastHit hit;
            // A ray that starts inside this tile's own collider does not report it, so the hit is
            // the next tile along direction.
            if (Physics.Raycast(new Ray (transform.position ,direction ),out hit )){
                hit.collider .gameObject.GetComponent<Cube>().EraseSum(direction);
            }
            else{
                GC.gameObject.GetComponent<GC>().cubesChecked = 0;
                GC.gameObject.GetComponent<GC>().eraseSum = 0;
                cubes = GameObject.FindGameObjectsWithTag("Cube");
                for (int i = 0; i < cubes.Length; i++) {
                    cubes[i].gameObject.GetComponent<Cube>().unclicked = false ;
                }
                print("Found nothing");
            }
        }
        else if (unclicked && CheckSum()){
            audio.clip = click;
            audio.Play();
            UnflipRow();
        }
        else{
            cubes = GameObject.FindGameObjectsWithTag("Cube");
            for (int i = 0; i < cubes.Length; i++) {
                cubes[i].gameObject.GetComponent<Cube>().unclicked = false ;
            }
            GC.gameObject.GetComponent<GC>().cubesChecked = 0;
            GC.gameObject.GetComponent<GC>().eraseSum = 0;
            print("You clicked something else");
        }
    }
    
    /// <summary>
    /// Builds the total the walked tiles would have if numbered position, position - 1, and so on
    /// for cubesChecked tiles, and compares it with eraseSum. Example: position 7 and cubesChecked
    /// 4 give 7+6+5+4 = 22, matching tiles stamped 7, 6, 5 and 4. A run with a gap gives a
    /// different total.
    /// </summary>
    public bool CheckSum(){
        int foundSum = 0;
        for (int i = 0; i < this .GC .gameObject .GetComponent<GC> ().cubesChecked ; i++){
            foundSum += (this.GC .gameObject .GetComponent<GC> ().position - i);
        }
        if (foundSum == GC.gameObject.GetComponent<GC>().eraseSum  ){
            print("Sum checks");
            return true;
        }
        else{
            print("Sum didnt check");
            return false;
        }
    }
    
    /// <summary>
    /// Runs on the unclicked target tile. It finds the head again and sends Unflip from it toward
    /// this tile, choosing the direction x before z as Clicked does.
    /// </summary>
    public void UnflipRow(){
        // create a cube family
        cubes = GameObject.FindGameObjectsWithTag("Cube");
        for (int k = 0; k < cubes.Length; k++) {
            if (cubes[k].gameObject.GetComponent<Cube>().cubePosition == GC.gameObject.GetComponent<GC>().position ){
                // if the other cube is clickable because it's to the left
                if (cubes[k].gameObject.transform.position.x > transform.position.x  ){
                    cubes[k].gameObject.GetComponent<Cube>().Unflip(Vector3.left);
                    break;
                }
                // if the other cube is clickable because it's to the right
                else if (cubes[k].gameObject.transform.position.x < transform.position.x  ){
                    cubes[k].gameObject.GetComponent<Cube>().Unflip(Vector3.right);
                    break;
                }
                // if the other cube is clickable because it's below
                else if (cubes[k].gameObject.transform.position.z > transform.position.z  ){
                    cubes[k].gameObject.GetComponent<Cube>().Unflip(Vector3.back);
                    break;
                }
                // if the other cube is clickable because it's above
                else if (cubes[k].gameObject.transform.position.z < transform.position.z  ){
                    cubes[k].gameObject.GetComponent<Cube>().Unflip(Vector3.forward);
                    break;
                }                        
            }
        }
    }
    
    /// <summary>
    /// Clears trail tiles one at a time from the head toward the unclicked tile, each costing a
    /// move and a TickDown. The unclicked tile stays flipped; it clears the erase state and
    /// re-selects the tile now at GC's position. A teleporter met on the way hands over to
    /// UnflipTeleport, and the walk goes no further.
    /// </summary>
    public void Unflip(Vector3 direction){
    if (teleporter){
            GC.GetComponent<GC>().moves++;
            GC.GetComponent<GC>().UpdateMovecounter();
            UnflipTeleport();
        }
        else if (!unclicked ){
            GC.GetComponent<GC>().moves ++;
            GC.GetComponent<GC>().UpdateMovecounter();
            
            renderer.material.color = Color.white;
            flipped = false;
            GC.gameObject.GetComponent<GC>().TickDown ();
            cubePosition = 999;
            RaycastHit hit;
            if (Physics.Raycast(new Ray (transform.position ,direction ),out hit )){
                hit.collider .gameObject.GetComponent<Cube>().Unflip(direction);
            }
        }
        else if (unclicked ){
            cubes = GameObject.FindGameObjectsWithTag("Cube");
            for (int i = 0; i < cubes.Length; i++) {
                cubes[i].gameObject.GetComponent<Cube>().unclicked = false ;
            } 
            GC.gameObject.GetComponent<GC>().cubesChecked = 0;
            GC.gameObject.GetComponent<GC>().eraseSum = 0;
            ClickFixOff ();
            print("Unflipped a row");
        }
    }
    
    // Row flip
    public void RowFlip (Vector3 direction){
        // Walks from the head along direction, one tile per call, while targetPosition is above
        // GC's position. Fresh normal tiles turn yellow, flip, call TickUp and take GC's position.
        // The head and other flipped or start tiles are passed through. Example: position 3 and a
        // click two tiles away set targetPosition to 5, so the walk stops once position is no
        // longer below 5.
        if (GC.gameObject.GetComponent<GC>().targetPosition > GC.gameObject.GetComponent<GC>().position ){
            // An unflipped teleporter ends the walk; Teleport moves the head on to its partner.
            if (teleporter && !flipped ){
                GC.GetComponent<GC>().moves ++;
                GC.GetComponent<GC>().UpdateMovecounter();
                Teleport();
            }
            // "If I'm not flipped and not an end cube"
            else if (!flipped && !endCube && !startCube && !blocker && !twister ){
                // If im a diagonal then do diagonal stuff
                if (diagonal){
                   // A diagonal tile ends the walk. It is stamped like a normal tile but is not
                   // coloured yellow, and it offers corner moves instead of continuing along the
                   // row.
                   GC.GetComponent<GC>().moves ++;
                   GC.GetComponent<GC>().UpdateMovecounter();
                   flipped = true;
                   GC.gameObject.GetComponent<GC>().TickUp ();
                   cubePosition = GC.gameObject.GetComponent<GC>().position  ;
                   // set follower to am position 
                   GameObject.Find("Follower").transform.position = transform.position ;
                   ClickFixDiagonal();
                }
                // if I'm normal
                else {
                    // flip color, increment ticks, set my position to targetPosition
                   GC.GetComponent<GC>().moves ++;
                   GC.GetComponent<GC>().UpdateMovecounter();
                   renderer.material.color = Color.yellow;
                   flipped = true;
                   GC.gameObject.GetComponent<GC>().TickUp ();
                   cubePosition = GC.gameObject.GetComponent<GC>().position  ;
                   // Check my nearest neighbors and call their RowFlips
                   RaycastHit hit;
                    // Continue to the next tile in the same direction; with no tile beyond, this
                    // tile becomes the head.
                    if (Physics.Raycast(new Ray (transform.position ,direction), out hit )){
                        hit.collider .gameObject.GetComponent<Cube>().RowFlip(direction );
                    }
                    else{
                       ClickFixOn ();
                    }
                }
            }
            else if (startCube || flipped   ){
                   RaycastHit hit;
                    if (Physics.Raycast(new Ray (transform.position ,direction), out hit )){
                        hit.collider .gameObject.GetComponent<Cube>().RowFlip(direction );
                    }
                    else{
                       ClickFixOn ();
                    }
            }
            // If i'm a blocker cube then set targetPosition back to position
            else if (blocker ){
                // Reaching a blocker drops targetPosition back to position, and no ray is cast
                // past it.
                GC.GetComponent<GC>().targetPosition = GC.GetComponent<GC>().position;
            }
            // if there are no neighbors fix the clicks 
            else{
                // An end cube or twister reached mid-walk stops it, and the tile at GC's position
                // is re-selected.
                cubes = GameObject.FindGameObjectsWithTag("Cube");
                for (int k = 0; k < cubes.Length; k++) {
                    if (cubes[k].gameObject.GetComponent<Cube>().cubePosition == GC.gameObject.GetComponent<GC>().position ){
                        cubes[k].gameObject.GetComponent<Cube>().ClickFixOn();;
                    }
                }
            }
        }
        // if our target position stayed the same call ClickFix for the cubes in my position
        else{
            // targetPosition is no longer above position, so the tile at GC's position, the last
            // one stamped, is re-selected.
            cubes = GameObject.FindGameObjectsWithTag("Cube");
                for (int k = 0; k < cubes.Length; k++) {
                    if (cubes[k].gameObject.GetComponent<Cube>().cubePosition == GC.gameObject.GetComponent<GC>().position ){
                        cubes[k].gameObject.GetComponent<Cube>().ClickFixOn();
                    }
                }
        }
    }
    
    
    
    /// <summary>
    /// Makes this diagonal tile the head. It resets targetPosition, updates the tile count, clears
    /// every click flag, and marks each fresh corner tile diagonally clickable. Straight neighbours
    /// stay unclickable. End cubes are not excluded from corner marking, which makes a diagonal
    /// finish possible.
    /// </summary>
    public void ClickFixDiagonal(){
        // set targetPosition to position
        GC.GetComponent<GC>().targetPosition = GC.GetComponent<GC>().position;
        // set all cubes to unclickable
        GameObject.FindWithTag("InMenu").GetComponent<IngameMenu>().CountTiles();
        cubes = GameObject.FindGameObjectsWithTag("Cube");
            for (int i = 0; i < cubes.Length; i++) {
                cubes[i].gameObject.GetComponent<Cube>().SetUnclickable();
            }
        // set follower position to my posistion for swaping
        GameObject.Find("Follower").transform.position = transform.position;
            // Head colour is selectedColor during play and currentColor once the level is
            // complete.
            if (!GC.GetComponent<GC>().levelComplete ){
                renderer.material.color = selectedColor;
            }
            else if (GC.GetComponent<GC>().levelComplete ){
                renderer.material.color = currentColor;
            }
        // make the diagonal neighbours clickable
        RaycastHit hit;
        RaycastHit hit2;
        // Each corner is found in two hops: the nearest tile forward or back, then the nearest
        // tile left or right of that one.
        if (Physics.Raycast(new Ray(transform.position, Vector3.forward), out hit)) {
            if(Physics.Raycast(new Ray(hit.transform.position, Vector3.right), out hit2)) {
              if(!hit2.transform.GetComponent<Cube>().flipped && !hit2.transform.GetComponent<Cube>().startCube && !hit2.transform.GetComponent<Cube>().blocker && !hit2.transform.GetComponent<Cube>().twister ){
                 hit2.transform.GetComponent<Cube>().diagonallyClickable = true;
                }
            }
        }
        if (Physics.Raycast(new Ray(transform.position, Vector3.forward), out hit)) {
            if(Physics.Raycast(new Ray(hit.transform.position, Vector3.left), out hit2)) {
              if(!hit2.transform.GetComponent<Cube>().flipped && !hit2.transform.GetComponent<Cube>().startCube && !hit2.transform.GetComponent<Cube>().blocker && !hit2.transform.GetComponent<Cube>().twister ){
                 hit2.transform.GetComponent<Cube>().diagonallyClickable = true;
                }
            }
        }
        if (Physics.Raycast(new Ray(transform.position, Vector3.back), out hit)) {
            if(Physics.Raycast(new Ray(hit.transform.position, Vector3.left), out hit2)) {
              if(!hit2.transform.GetComponent<Cube>().flipped && !hit2.transform.GetComponent<Cube>().startCube && !hit2.transform.GetComponent<Cube>().blocker && !hit2.transform.GetComponent<Cube>().twister ){
                 hit2.transform.GetComponent<Cube>().diagonallyClickable = true;
                }
            }
        }
        if (Physics.Raycast(new Ray(transform.position, Vector3.back), out hit)) {
            if(Physics.Raycast(new Ray(hit.transform.position, Vector3.right), out hit2)) {
              if(!hit2.transform.GetComponent<Cube>().flipped && !hit2.transform.GetComponent<Cube>().startCube && !hit2.transform.GetComponent<Cube>().blocker && !hit2.transform.GetComponent<Cube>().twister ){
                 hit2.transform.GetComponent<Cube>().diagonallyClickable = true;
                }
            }
        }
    }
    
    // Start check
    private void StartCheck(){
        // set my GC
        GC = GameObject.Find("GC");
        // if i'm flipped (these are teleporters)
        if (flipped ){
            cubePosition = 999;
            renderer.material.color = Color.yellow;
        }
        // if I'm diagonal
        else if (diagonal ){
            cubePosition = 999;
            GetComponent<SpriteRenderer>().sprite = diagonalSprite;
        }
        // if i'm the start cube
        else if (startCube ){
            // Start cube setup is like ClickFixOn but leaves GC alone: it moves Follower here,
            // makes every tile unclickable, then opens each straight line.
            GameObject .Find ("Follower").transform.position = transform.position;
            // run set unclickable function on all cubes in scene
            cubes = GameObject.FindGameObjectsWithTag("Cube");
            for (int i = 0; i < cubes.Length; i++) {
                cubes[i].gameObject.GetComponent<Cube>().SetUnclickable(); 
            }
            // set position to 0 (this breaks the check later if something is started in 0 contrary to GCs position)
            cubePosition = 0;
            GetComponent<SpriteRenderer>().sprite = sun;
            renderer.material.color = selectedColor;
            RaycastHit hit;
            // set left right forward back clickable 
            if (Physics.Raycast(new Ray(transform.position, Vector3.left), out hit)) {
                hit.collider.gameObject.GetComponent<Cube>().SetClickable(Vector3.left);
            }
            if (Physics.Raycast(new Ray(transform.position, Vector3.right), out hit)) {
                hit.collider.gameObject.GetComponent<Cube>().SetClickable(Vector3.right);
            }
            if (Physics.Raycast(new Ray(transform.position, Vector3.forward), out hit)) {
                hit.collider.gameObject.GetComponent<Cube>().SetClickable(Vector3.forward);
            }
            if (Physics.Raycast(new Ray(transform.position, Vector3.back), out hit)) {
                hit.collider.gameObject.GetComponent<Cube>().SetClickable(Vector3.back);
            }
        }
        // if i'm a twister
        else if (twister ){
            cubePosition = 999;
            GetComponent<SpriteRenderer>().sprite = twisty;
        }
        // if i'm a teleporter
        else if (teleporter ){
            cubePosition = 999;
            GetComponent<SpriteRenderer>().sprite = teleport;
        }
        // if im the end cube
        else if (endCube ){
            // End and blocker tiles get 1000 instead of the 999 used for other unstamped tiles.
            cubePosition = 1000;
            GetComponent<SpriteRenderer>().sprite = moon;
        }
        // if im a blocker
        else if (blocker ){
            cubePosition = 1000;
            renderer.material.color = blockColor;
        }
        // if just im just normal
        else {
            cubePosition = 999;
            renderer.material.color = Color.white;
        }
    }
    
    /// <summary>
    /// Marks this tile clickable and passes on in the same direction. A start, end, blocker,
    /// flipped or twister tile is not marked and ends the chain, so only the unbroken run of fresh
    /// tiles next to the head is offered.
    /// </summary>
    public void SetClickable(Vector3 direction){
        if (!startCube && !endCube && !blocker && !flipped && !twister){
            clickable = true;
            RaycastHit hit;
            if (Physics.Raycast(new Ray(transform.position, direction), out hit)) {
                hit.collider.gameObject.GetComponent<Cube>().SetClickable(direction);
            }
        }
    }
    
    /// <summary>
    /// Clears both click flags, then recolours: fresh tiles white, trail and start tiles
    /// currentColor, and the start cube also gets its sun sprite back. Blockers, end cubes and
    /// twisters keep their colours.
    /// </summary>
    public void SetUnclickable(){
        clickable = false;
        diagonallyClickable = false;
        if (!startCube && !endCube && !blocker && !flipped && !twister){
            renderer.material.color = Color.white ;
        }
        else if (flipped ){
            renderer.material.color = currentColor ;
        }
        else if (startCube ){
            renderer.material.color = currentColor ;
            GetComponent<SpriteRenderer>().sprite = sun;
        }
    }
    
    /// <summary>
    /// Makes this tile the head. Diagonal tiles go to ClickFixDiagonal. Otherwise it sets
    /// targetPosition to position, updates the tile count and Follower, clears all flags, colours
    /// this tile, and opens the four straight lines from it.
    /// </summary>
    public void ClickFixOn(){
        if (diagonal){
            ClickFixDiagonal();
        }
        else {
        GC.GetComponent<GC>().targetPosition = GC.GetComponent<GC>().position ;
        GameObject.FindWithTag("InMenu").GetComponent<IngameMenu>().CountTiles();
        // set follower position to my posistion for swaping
        GameObject.Find("Follower").transform.position = transform.position;
        cubes = GameObject.FindGameObjectsWithTag("Cube");
            for (int i = 0; i < cubes.Length; i++) {
                cubes[i].gameObject.GetComponent<Cube>().SetUnclickable(); 
            }
            if (!GC.GetComponent<GC>().levelComplete ){
                renderer.material.color = selectedColor;
            }
            else if (GC.GetComponent<GC>().levelComplete ){
                renderer.material.color = currentColor;
            }
            RaycastHit hit;
            if (Physics.Raycast(new Ray(transform.position, Vector3.left), out hit)) {
                hit.collider.gameObject.GetComponent<Cube>().SetClickable(Vector3.left);
            }
            if (Physics.Raycast(new Ray(transform.position, Vector3.right), out hit)) {
                hit.collider.gameObject.GetComponent<Cube>().SetClickable(Vector3.right);
            }
            if (Physics.Raycast(new Ray(transform.position, Vector3.forward), out hit)) {
                hit.collider.gameObject.GetComponent<Cube>().SetClickable(Vector3.forward);
            }
            if (Physics.Raycast(new Ray(transform.position, Vector3.back), out hit)) {
                hit.collider.gameObject.GetComponent<Cube>().SetClickable(Vector3.back);
            }
        }
    }
    
    /// <summary>
    /// Re-selects the head by calling ClickFixOn on each tile whose cubePosition equals GC's
    /// position, refetching the array after every call. Failed checks, undo steps and finished
    /// twists all end here.
    /// </summary>
    public void ClickFixOff(){
        cubes = GameObject.FindGameObjectsWithTag("Cube");
          for (int k = 0; k < cubes.Length; k++) {
            if (cubes[k].GetComponent<Cube>().cubePosition == GC.GetComponent<GC>().position) {
                cubes[k].GetComponent<Cube>().ClickFixOn();
                cubes = GameObject.FindGameObjectsWithTag("Cube");
            }
          }
    }
    
    // check completion
    public void CountCompletion(Vector3 direction){
        // Counts tiles from the head toward the end cube along direction. Each normal or flipped
        // tile adds one to cubesChecked and forwards. A start, blocker, twister or diagonal tile,
        // or running out of tiles, resets cubesChecked and re-selects the head. The start cube
        // itself takes that reset branch.
        if (!startCube && !endCube && !blocker   && !twister && !diagonal){
            GC.GetComponent<GC>().cubesChecked ++ ;
            RaycastHit hit;
            if (Physics.Raycast(new Ray (transform.position ,direction ),out hit )){
                hit.transform .gameObject.GetComponent<Cube>().CountCompletion(direction);
            }
            else{
                GC.GetComponent<GC>().cubesChecked = 0;
                print("reset cubes checked");
                ClickFixOff();
            }
        }
        else if (endCube  ){
            print((GC.GetComponent<GC>().cubesChecked + GC.GetComponent<GC>().position ) + "");
            
            // Finishing needs every tile covered: cubesChecked, which includes the head, plus GC's
            // position must equal totalTiles - 1. Example: position 10 with 3 tiles counted gives
            // 13, which passes when totalTiles is 14. On success RowFlip stamps the tiles in
            // between before CompletionCheck.
            if (GC.GetComponent<GC>().cubesChecked + GC.GetComponent<GC>().position  == GameObject .Find("IngameMenu").GetComponent<IngameMenu>().totalTiles-1){
                // This loop uses the cubes array as this end cube last fetched it, without
                // refetching.
                for (int i = 0; i < cubes.Length; i++) {
                    if (cubes[i].GetComponent<Cube>().cubePosition == GC.GetComponent<GC>().position) {
                                cubes[i].GetComponent<Cube>().RowFlip(direction);
                                break;
                    }
                }
                CompletionCheck();
            }
            else{
                GC.GetComponent<GC>().cubesChecked = 0;
                ClickFixOff();
            }
        }
        else{
            GC.GetComponent<GC>().cubesChecked = 0;
            ClickFixOff();
        }
        
    }
    
    /// <summary>
    /// The level is won only if every tile that is not start, end, blocker or twister is flipped,
    /// and a straight neighbour of this end cube carries GC's position. On a win, trail tiles take
    /// currentColor, the end cube flips, a move is counted and levelComplete is set. Otherwise
    /// cubesChecked is reset and the head re-selected.
    /// </summary>
    private void CompletionCheck(){
        allClicked = true;
        endCubeNext = false;
        cubes = GameObject.FindGameObjectsWithTag("Cube");
        for (int i = 0; i < cubes.Length; i++){
            if(!cubes[i].GetComponent<Cube>().startCube && !cubes[i].GetComponent<Cube>().endCube && !cubes[i].GetComponent<Cube>().blocker && !cubes[i].GetComponent<Cube>().twister && !cubes[i].GetComponent<Cube>().flipped){
                allClicked = false;
            }
        }
        // The ray reports the nearest tile in each direction, whatever its distance.
        RaycastHit hit;
        if (Physics.Raycast (new Ray (transform.position ,Vector3.left ),out hit  )){
            if (hit.collider .gameObject .GetComponent<Cube> ().cubePosition == GC.gameObject .GetComponent<GC>().position  ){
                endCubeNext = true;
            }
        }
        if (Physics.Raycast (new Ray (transform.position ,Vector3.right ),out hit  )){
            if (hit.collider .gameObject .GetComponent<Cube> ().cubePosition == GC.gameObject .GetComponent<GC>().position  ){
                endCubeNext = true;
            }
        }
        if (Physics.Raycast (new Ray (transform.position ,Vector3.forward ),out hit  )){
            if (hit.collider .gameObject .GetComponent<Cube> ().cubePosition == GC.gameObject .GetComponent<GC>().position  ){
                endCubeNext = true;
            }
        }
        if (Physics.Raycast (new Ray (transform.position ,Vector3.back ),out hit  )){
            if (hit.collider .gameObject .GetComponent<Cube> ().cubePosition == GC.gameObject .GetComponent<GC>().position  ){
                endCubeNext = true;
            }
        }
        if (allClicked && endCubeNext){
            for (int i = 0; i < cubes.Length; i++) {
                if (cubes[i].GetComponent<Cube>().flipped){
                    cubes[i].gameObject.renderer.material.color = currentColor ;
                }
            }
            flipped = true;
            // update ingame menu
            GameObject.FindWithTag("InMenu").GetComponent<IngameMenu>().CountTiles();
            
            renderer.material.color = currentColor;
            winEffects = true;
            
            GC.GetComponent<GC>().moves ++;
            GC.GetComponent<GC>().UpdateMovecounter();
            
            // cubeEffects starts at the head's number; Update counts it down, spawning effects
            // back along the trail.
            cubeEffects = GC.GetComponent<GC>().position ;
            
            Instantiate(winEffect ,
                     new Vector3(transform.position.x, transform.position.y + 1, transform.position.z),
                     transform.rotation);
            GC.GetComponent<GC>().levelComplete = true;
            GameObject.Find("Follower").GetComponent<Follower>().particleSystem.Stop();
        }
        else {
            GC.GetComponent<GC>().cubesChecked = 0;
            ClickFixOff();
        }
    }
    
    /// <summary>
    /// Same win handling as CompletionCheck but without the neighbour test; the end cube could only
    /// be clicked here if ClickFixDiagonal marked it from a diagonal head.
    /// </summary>
    private void CompletionCheckDiagonal(){
        allClicked = true;
        cubes = GameObject.FindGameObjectsWithTag("Cube");
        for (int i = 0; i < cubes.Length; i++){
            if(!cubes[i].GetComponent<Cube>().startCube && !cubes[i].GetComponent<Cube>().endCube && !cubes[i].GetComponent<Cube>().blocker && !cubes[i].GetComponent<Cube>().twister && !cubes[i].GetComponent<Cube>().flipped){
                allClicked = false;
            }
        }
        if (allClicked){
            for (int i = 0; i < cubes.Length; i++) {
                if (cubes[i].GetComponent<Cube>().flipped){
                    cubes[i].gameObject.renderer.material.color = currentColor ;
                }
            }
            flipped = true;
            // update ingame menu
            GameObject.FindWithTag("InMenu").GetComponent<IngameMenu>().CountTiles();
            
            renderer.material.color = currentColor;
            winEffects = true;
            
            GC.GetComponent<GC>().moves ++;
            GC.GetComponent<GC>().UpdateMovecounter();
            
            cubeEffects = GC.GetComponent<GC>().position ;
            
            Instantiate(winEffect,
                           new Vector3(transform.position.x, transform.position.y + 1, transform.position.z),
                           transform.rotation);
            GC.GetComponent<GC>().levelComplete = true;
            GameObject.Find("Follower").GetComponent<Follower>().particleSystem.Stop();
        }
        else if (!allClicked ){
            GC.GetComponent<GC>().cubesChecked = 0;
            ClickFixOff();
        }
    }
    
    /// <summary>
    /// Flips and stamps this teleporter, then finds its partner by scene object name: Teleporter
    /// pairs with Teleporter2 and back. It calls TickUp again, stamps and flips the partner, and
    /// makes the partner the head. Any other name flips only this tile. A teleport uses two TickUp
    /// calls, which UnflipTeleport reverses with two TickDown calls.
    /// </summary>
    public void Teleport (){
         flipped = true;
        GC.gameObject.GetComponent<GC>().TickUp ();
        cubePosition = GC.gameObject.GetComponent<GC>().position  ;
        GC.gameObject.GetComponent<GC>().targetPosition ++;
        if (gameObject .name == "Teleporter"  ){
            GameObject teleporter2 = GameObject.Find("Teleporter2");
            GC.gameObject.GetComponent<GC>().TickUp ();
            teleporter2.gameObject.GetComponent<Cube>().cubePosition = GC.gameObject.GetComponent<GC>().position ;
            teleporter2.gameObject.GetComponent<Cube>().flipped = true;
            teleporter2.gameObject.GetComponent<Cube>().ClickFixOn ();
            // The effect appears one unit above the partner.
            Instantiate (teleporterEffect ,
                    new Vector3 (teleporter2.transform.position .x, teleporter2.transform.position .y + 1 , teleporter2.transform.position .z),
                    transform.rotation );
        }
        else if (gameObject .name == "Teleporter2"  ){
            GameObject teleporter1 = GameObject.Find("Teleporter");
            GC.gameObject.GetComponent<GC>().TickUp ();
            teleporter1.gameObject.GetComponent<Cube>().cubePosition = GC.gameObject.GetComponent<GC>().position ;
            teleporter1.gameObject.GetComponent<Cube>().flipped = true;
            teleporter1.gameObject.GetComponent<Cube>().ClickFixOn ();
            Instantiate (teleporterEffect ,
                    new Vector3(teleporter1.transform.position.x, teleporter1.transform.position.y + 1, teleporter1.transform.position.z),
                    transform .rotation );
        }
    }
    
    /// <summary>
    /// Reverses Teleport: both this tile and its named partner go back to unflipped with 999,
    /// through two TickDown calls. The erase state is cleared on all tiles, and the partner's
    /// ClickFixOff re-selects the tile now at GC's position.
    /// </summary>
    public void UnflipTeleport(){
        flipped = false;
        cubePosition = 999;
        GC.gameObject.GetComponent<GC>().TickDown ();
        cubes = GameObject.FindGameObjectsWithTag("Cube");
            for (int i = 0; i < cubes.Length; i++) {
                cubes[i].gameObject.GetComponent<Cube>().unclicked = false ;
            }
            GC.gameObject.GetComponent<GC>().cubesChecked = 0;
            GC.gameObject.GetComponent<GC>().eraseSum = 0;
        if (gameObject .name == "Teleporter"  ){
            GameObject teleporter2 = GameObject.Find("Teleporter2");
            GC.gameObject.GetComponent<GC>().TickDown ();
            teleporter2.gameObject.GetComponent<Cube>().cubePosition = 999;
            teleporter2.gameObject.GetComponent<Cube>().flipped = false;
            teleporter2.gameObject.GetComponent<Cube>().ClickFixOff ();
            Instantiate (teleporterEffect, new Vector3(teleporter2.transform.position .x, teleporter2.transform.position .y + 1 ,teleporter2.transform.position .z),transform.rotation );
        }
        else if (gameObject .name == "Teleporter2"  ){
            GameObject teleporter1 = GameObject.Find("Teleporter");
            GC.gameObject.GetComponent<GC>().TickDown ();
            teleporter1.gameObject.GetComponent<Cube>().cubePosition = 999;
            teleporter1.gameObject.GetComponent<Cube>().flipped = false;
            teleporter1.gameObject.GetComponent<Cube>().ClickFixOff ();
            Instantiate (teleporterEffect ,
                    new Vector3(teleporter1.transform.position.x, teleporter1.transform.position.y + 1, teleporter1.transform.position.z),
                    transform .rotation );
        }
    }
    
    /// <summary>
    /// Finds the eight tiles round this twister by chained rays: left, back, right, right, forward,
    /// forward, left, left. Only if all eight rays hit does each tile get a target one slot further
    /// round the ring and start lerping, for one move. The slots go left, forward-left, forward,
    /// forward-right, right, back-right, back, back-left.
    /// </summary>
    public void Twist(){
        RaycastHit hit;
        RaycastHit hit2;
        RaycastHit hit3;
        RaycastHit hit4;
        RaycastHit hit5;
        RaycastHit hit6;
        RaycastHit hit7;
        RaycastHit hit8;
        if (Physics.Raycast (new Ray (transform.position ,Vector3.left),out hit )){
            if (Physics.Raycast (new Ray (hit.transform.position ,Vector3.back),out hit2 )){
                if (Physics.Raycast (new Ray (hit2.transform.position ,Vector3.right),out hit3 )){
                    if (Physics.Raycast (new Ray (hit3.transform.position ,Vector3.right),out hit4 )){
                        if (Physics.Raycast (new Ray (hit4.transform.position ,Vector3.forward),out hit5 )){
                            if (Physics.Raycast (new Ray (hit5.transform.position ,Vector3.forward),out hit6 )){
                                if (Physics.Raycast (new Ray (hit6.transform.position ,Vector3.left),out hit7 )){
                                    if (Physics.Raycast (new Ray (hit7.transform.position ,Vector3.left),out hit8 )){
                                        // New positions are fixed one-unit offsets from where each
                                        // tile was hit, not taken from ray distances.
                                        hit.transform.GetComponent<Cube>().newPosition = new Vector3(hit.transform.position.x, hit.transform.position.y, hit.transform.position.z + 1);
                                        hit2.transform.GetComponent<Cube>().newPosition = new Vector3(hit2.transform.position.x, hit2.transform.position.y, hit2.transform.position.z + 1);
                                        hit3.transform.GetComponent<Cube>().newPosition = new Vector3(hit3.transform.position.x - 1, hit3.transform.position.y, hit3.transform.position.z);
                                        hit4.transform.GetComponent<Cube>().newPosition = new Vector3(hit4.transform.position.x - 1, hit4.transform.position.y, hit4.transform.position.z);
                                        hit5.transform.GetComponent<Cube>().newPosition = new Vector3(hit5.transform.position.x, hit5.transform.position.y, hit5.transform.position.z- 1);
                                        hit6.transform.GetComponent<Cube>().newPosition = new Vector3(hit6.transform.position.x, hit6.transform.position.y, hit6.transform.position.z- 1);
                                        hit7.transform.GetComponent<Cube>().newPosition = new Vector3(hit7.transform.position.x + 1, hit7.transform.position.y, hit7.transform.position.z);
                                        hit8.transform.GetComponent<Cube>().newPosition = new Vector3(hit8.transform.position.x + 1, hit8.transform.position.y, hit8.transform.position.z);
                                        
                                        hit.transform.GetComponent<Cube>().lerping = true;
                                        hit2.transform.GetComponent<Cube>().lerping = true;
                                        hit3.transform.GetComponent<Cube>().lerping = true;
                                        hit4.transform.GetComponent<Cube>().lerping = true;
                                        hit5.transform.GetComponent<Cube>().lerping = true;
                                        hit6.transform.GetComponent<Cube>().lerping = true;
                                        hit7.transform.GetComponent<Cube>().lerping = true;
                                        hit8.transform.GetComponent<Cube>().lerping = true;
                                        
                                        GC.GetComponent<GC>().moves ++;
                                        GC.GetComponent<GC>().UpdateMovecounter();
                                        
                                    }
                                }
                            }
                        }
                    }
                }
            }
        } 
        // twisted is set even when a ray missed and nothing moved, so Update still re-selects the
        // head.
        twisted = true;
        twistedTime = Time.time;    
    }
    
    /// <summary>
    /// The factor grows by deltaTime / lerpTime, and Lerp starts from the current position, so each
    /// frame covers a growing share of the remaining gap. Lerp clamps the factor, so the tile lands
    /// exactly on newPosition. Example: lerpTime 0.5 at 60 fps adds about 0.033 per frame,
    /// finishing in 30 frames; lerpTime 0 finishes in one frame.
    /// </summary>
    void LerpTwist(){
        lerpPosition += Time.deltaTime / lerpTime;
        transform.position = Vector3.Lerp(transform.position, newPosition, lerpPosition);
        // On arrival the head is re-selected so the click flags match the new layout. Clearing
        // lerping lets Update reset the factor.
        if (lerpPosition >= 1){
            ClickFixOff();
            lerping = false;
        }
    }
}
