using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Particle emitter that walks one stream of rows in the active hub's grid, moving one row per
/// coroutine step and colouring particles from the column picked by SceneCtrl.colourSwitch.
/// </summary>
public class CSV_StreamLineRenderer : MonoBehaviour
{
    private ParticleSystem.EmissionModule thisParticleEmission;
    public ParticleSystem.MainModule thisParticleMain;
    private ParticleSystem.ShapeModule thisParticleShape;
    private ParticleSystem.ColorOverLifetimeModule thisParticleColorLifetime;
    private ParticleSystem.SizeOverLifetimeModule thisParticleSizeLifetime;
    
    private ParticleSystem ps;

    public Color baseColor;
    public Material streamMat;
    public Material smokeMat;
    private int visCheck;
    public GameObject CSV_Hub;
    public int rowNumber; //Row Number for each parameter (override assist)
    public int rowNumBase; //Row Number if overridden
    public int streamNumber; //Stream Number within illustration (original number based)
    public int csvStreamNumber; //Stream Number within CSV stream of points

    private Vector3 pointCheck;

    /// <summary>
    /// Column indices into the grid for the position axes; y and z are swapped here, so grid column
    /// 3 feeds Unity's up axis.
    /// </summary>
    public int x = 1; //vars for heading
    public int y = 3; //vars for ranged locations
    public int z = 2; //on the X,Y,Z of CSV (usually 1,2,3)

    /// <summary>
    /// Either 1 or -1; multiplies the z position so a mirrored copy draws on the opposite side.
    /// </summary>
    public int mirrored = 1; //this is set to mirror streamline opposite of initial spawn point

    public float colourCheck; //checks the current colour to apply ('V', 'density', or 'temp')
    private float colourPicked; //checks that if the colour check changes, needs updating

    public float scaleShift; //Changed with SceneCtrl, scales down the map to be more "manageable"

    //Various conditionals for Play Scene Changes
    public int lineMax;
    public bool hasRun;
    public bool isRunning;
    private float streamSpeed;
    public int streamEmission;
    public int smokeEmission;
    public bool isDormant = true;
    
    void Start()
    {
        CSV_Hub = SceneCtrl.activeHUB;
        thisParticleEmission = GetComponent<ParticleSystem>().emission;
        thisParticleEmission.enabled = false;
        thisParticleMain = GetComponent<ParticleSystem>().main;
        thisParticleShape = GetComponent<ParticleSystem>().shape;
        thisParticleColorLifetime = GetComponent<ParticleSystem>().colorOverLifetime;
        thisParticleColorLifetime.enabled = false;
        thisParticleSizeLifetime = GetComponent<ParticleSystem>().sizeOverLifetime;
        thisParticleSizeLifetime.enabled = false;
        ps = GetComponent<ParticleSystem>();
        ps.Stop();

        scaleShift = SceneCtrl.scaleShift;

        visCheck = SceneCtrl.visType;

        // Streamline settings are applied once here, so the particle system starts in streamline
        // mode whatever visType holds.
        StreamlineMode(); //Initial mode  
    }

    public void Update()
    {

        // A stream whose number is beyond the active hub's stream count stays dormant, so a hub
        // with fewer streams leaves the extra renderers idle.
        if (streamNumber >= SceneCtrl.activeHUB.GetComponent<CSV_Hub>().streamCountTotal)
        {
            isDormant = true;
        }
        
        // A change of hub, colour column or vis type restarts the stream from its first row and
        // reapplies the matching particle mode.
        if (this.CSV_Hub != SceneCtrl.activeHUB || colourPicked != SceneCtrl.colourSwitch || visCheck != SceneCtrl.visType)
        {
            this.CSV_Hub = SceneCtrl.activeHUB;
            colourPicked = SceneCtrl.colourSwitch;
            visCheck = SceneCtrl.visType;
            StartCoroutine(StreamReset());

            if (streamNumber < SceneCtrl.activeHUB.GetComponent<CSV_Hub>().streamCountTotal)
            {
                isDormant = false;
                ValueReset();
            }
            else
            {
                isDormant = true;
                thisParticleEmission.enabled = false;
                ps.Stop();
                // Drops the run latch, so the stream starts afresh when a hub makes it active again.
                hasRun = false;
                isRunning = false;
            }

            // visType 1 and above 2 keep whichever mode was last applied; only 0 and 2 switch it.
            if (SceneCtrl.visType == 0)
            {
                StreamlineMode();
            }
            else if (SceneCtrl.visType == 2)
            {
                SmokeMode();
            }
        }
        if (!isDormant)
        {
            if (SceneCtrl.streamsActive) //if the simulation starts...
            {
                // hasRun latches the start so StreamGrow is launched once per activation rather
                // than every frame.
                if (!hasRun)
                {
                    ValueReset();
                    if (!isRunning)
                    {
                        isRunning = true;
                        hasRun = true; //insure this part doesn't run again until time for reset
                        StartCoroutine(StreamGrow());
                    }
                }
            }
            else if (!SceneCtrl.streamsActive)
            {
                isRunning = false;
                // When streams are switched off, the particles are cleared and the row rewinds so
                // the next start begins from the stream's first row.
                if (hasRun) //hard pull/reset to explicity clear particles without a stop and disable simulation
                {
                    hasRun = false;
                    ValueReset();
                    StartCoroutine(StreamReset());
                }
            }
        }
    }


    /// <summary>
    /// Rewinds this stream to its first row in the active hub: clears particles and places the
    /// emitter on the first point.
    /// </summary>
    public void ValueReset()
    {
        GetComponent<ParticleSystem>().Clear();
        thisParticleEmission.enabled = false;
        rowNumBase = SceneCtrl.activeHUB.GetComponent<CSV_Hub>().rowNumber[streamNumber];
        rowNumber = rowNumBase;
        // Grid column 0 holds the stream id; later rows count as part of this stream only while
        // their id matches.
        csvStreamNumber = int.Parse(SceneCtrl.activeHUB.GetComponent<CSV_Hub>().grid[0, rowNumber]);
        colourCheck = float.Parse(SceneCtrl.activeHUB.GetComponent<CSV_Hub>().grid[SceneCtrl.colourSwitch, rowNumber]); //NEW SET COLOUR FROM VAR
        lineMax = SceneCtrl.activeHUB.GetComponent<CSV_Hub>().lineMax;

        // x and z are negated and everything is scaled by scaleShift; for example x = 2,
        // scaleShift = 0.5 gives -1.
        transform.position = new Vector3(float.Parse(SceneCtrl.activeHUB.GetComponent<CSV_Hub>().grid[x, rowNumber]) * -scaleShift, float.Parse(SceneCtrl.activeHUB.GetComponent<CSV_Hub>().grid[y, rowNumber]) * scaleShift, float.Parse(SceneCtrl.activeHUB.GetComponent<CSV_Hub>().grid[z, rowNumber]) * -scaleShift * mirrored);
        // pointCheck equals the current position, so the first step moves nowhere and only emits
        // at the start point.
        pointCheck = new Vector3(float.Parse(SceneCtrl.activeHUB.GetComponent<CSV_Hub>().grid[x, rowNumber]) * -scaleShift, float.Parse(SceneCtrl.activeHUB.GetComponent<CSV_Hub>().grid[y, rowNumber]) * scaleShift, float.Parse(SceneCtrl.activeHUB.GetComponent<CSV_Hub>().grid[z, rowNumber]) * -scaleShift * mirrored);
    }

    /// <summary>
    /// Emits along one row, advances to the next row of the same stream, and schedules itself
    /// again; at the stream's end it rewinds.
    /// </summary>
    public IEnumerator StreamGrow()
    {

        // Waiting one frame spreads the rows over successive frames instead of walking the whole
        // stream at once.
        yield return null;
        if (!this.isDormant)
        {
            if (!thisParticleEmission.enabled)
            {
                thisParticleEmission.enabled = true;
                ps.Play();
            }

            //Conditional check to insure not over CSV line Max (that would be bad!)
            if(float.Parse(this.CSV_Hub.GetComponent<CSV_Hub>().grid[0, rowNumber]) == csvStreamNumber && rowNumber < lineMax) 
            {
                colourCheck = float.Parse(SceneCtrl.activeHUB.GetComponent<CSV_Hub>().grid[SceneCtrl.colourSwitch, rowNumber]); //NEW SET COLOUR FROM VAR
                //Conditionally checks the colour to apply based on the Mode assigned in SceneCtrl; current plan 3 color modes
                if (SceneCtrl.visType == 2) //colour mod for smoke mode
                {
                    thisParticleMain.startColor = baseColor;
                }
                else if (SceneCtrl.visType != 2) //colour modification for non-smoke mode
                {
                    //New, global scale overider, mitigated by next conditional
                    if (!SceneCtrl.velocityScaleOveride)
                    {
                        // Velocity scale: 0-150 blends low to mid, then mid to midHigh up to 210,
                        // then midHigh to high up to 300; 0 or less is low.
                        if (colourCheck > 300)                                                                      //Used this for colour scaling with mitigated values in Velocity scale
                        {
                            thisParticleMain.startColor = SceneCtrl.cHigh;
                        }
                        else if (colourCheck > 210 && colourCheck <= 300)
                        {
                            // The blend factor stays below 1 here: at 300 it is 90*100/9000 = 1,
                            // at 255 it is 0.5.
                            thisParticleMain.startColor = Color.Lerp(SceneCtrl.cMidHigh, SceneCtrl.cHigh, (colourCheck - 210) * 100 / 9000);
                        }
                        else if (colourCheck > 150 && colourCheck <= 210)
                        {
                            // At 210 the factor is 60*100/6000 = 1, so colours join up with the
                            // next band.
                            thisParticleMain.startColor = Color.Lerp(SceneCtrl.cMid, SceneCtrl.cMidHigh, (colourCheck - 150) * 100 / 6000);
                        }
                        else if (colourCheck > 0 && colourCheck <= 150)
                        {
                            thisParticleMain.startColor = Color.Lerp(SceneCtrl.cLow, SceneCtrl.cMid, colourCheck / 150);
                        }
                        else
                        {
                            thisParticleMain.startColor = SceneCtrl.cLow;
                        }
                    }
                    else if (SceneCtrl.velocityScaleOveride)                                                       //Used this for colour scaling with mitigated values for flattened Density
                    {
                        if (colourCheck > 200)
                        {
                            thisParticleMain.startColor = SceneCtrl.cHigh;
                        }
                        else if (colourCheck > 145 && colourCheck <= 200)
                        {
                            // Flattened scale: at 200 the factor is 55*100/5500 = 1.
                            thisParticleMain.startColor = Color.Lerp(SceneCtrl.cMidHigh, SceneCtrl.cHigh, (colourCheck - 145) * 100 / 5500);
                        }
                        else if (colourCheck > 90 && colourCheck <= 145)
                        {
                            thisParticleMain.startColor = Color.Lerp(SceneCtrl.cMid, SceneCtrl.cMidHigh, (colourCheck - 90) * 100 / 5500);
                        }
                        else if (colourCheck > 0 && colourCheck <= 90)
                        {
                            // At 90 the factor is 90/90 = 1, reaching cMid where the next band
                            // starts.
                            thisParticleMain.startColor = Color.Lerp(SceneCtrl.cLow, SceneCtrl.cMid, colourCheck / 90);
                        }
                        else
                        {
                            thisParticleMain.startColor = SceneCtrl.cLow;
                        }
                    }
                }

                //Move toward the next point
                while (transform.position != pointCheck)
                {
                    // The loop runs inside one frame until the point is reached, so the emitter
                    // jumps there and rateOverDistance emits along the jump.
                    transform.position = Vector3.MoveTowards(transform.position, pointCheck, Time.deltaTime * SceneCtrl.timeDelay);
                }

                // Advances only after the move; the check below reads the next row.
                rowNumber += 1;
            }


            //Conditional for triggering next particle
            if (rowNumber < lineMax && SceneCtrl.streamsActive && float.Parse(this.CSV_Hub.GetComponent<CSV_Hub>().grid[0, rowNumber]) == csvStreamNumber) 
            {
                //fix next spawn point
                pointCheck = new Vector3(float.Parse(SceneCtrl.activeHUB.GetComponent<CSV_Hub>().grid[x, rowNumber]) * -scaleShift, float.Parse(SceneCtrl.activeHUB.GetComponent<CSV_Hub>().grid[y, rowNumber]) * scaleShift, float.Parse(SceneCtrl.activeHUB.GetComponent<CSV_Hub>().grid[z, rowNumber]) * -scaleShift * mirrored);


                //run coroutine again
                StartCoroutine(StreamGrow());
            }

            //reset to initial particle if reach the max row in current stream
            else
            {
                // Disabling emission before repositioning stops a trail being drawn from the
                // stream's last point back to its start.
                thisParticleEmission.enabled = false;
                //fix rowNumber
                rowNumBase = SceneCtrl.activeHUB.GetComponent<CSV_Hub>().rowNumber[streamNumber];
                rowNumber = rowNumBase;
                csvStreamNumber = int.Parse(SceneCtrl.activeHUB.GetComponent<CSV_Hub>().grid[0, rowNumber]);
                colourCheck = float.Parse(SceneCtrl.activeHUB.GetComponent<CSV_Hub>().grid[SceneCtrl.colourSwitch, rowNumber]); //NEW SET COLOUR FROM VAR

                lineMax = SceneCtrl.activeHUB.GetComponent<CSV_Hub>().lineMax;

                //update position
                transform.position = new Vector3(float.Parse(SceneCtrl.activeHUB.GetComponent<CSV_Hub>().grid[x, rowNumber]) * -scaleShift, float.Parse(SceneCtrl.activeHUB.GetComponent<CSV_Hub>().grid[y, rowNumber]) * scaleShift, float.Parse(SceneCtrl.activeHUB.GetComponent<CSV_Hub>().grid[z, rowNumber]) * -scaleShift * mirrored);
                pointCheck = new Vector3(float.Parse(SceneCtrl.activeHUB.GetComponent<CSV_Hub>().grid[x, rowNumber]) * -scaleShift, float.Parse(SceneCtrl.activeHUB.GetComponent<CSV_Hub>().grid[y, rowNumber]) * scaleShift, float.Parse(SceneCtrl.activeHUB.GetComponent<CSV_Hub>().grid[z, rowNumber]) * -scaleShift * mirrored);
                
                if (SceneCtrl.visType == 2)
                {
                    // Only smoke loops on its own; in streamline mode the stream stops after one
                    // pass until a reset.
                    StartCoroutine(StreamGrow()); //retrigger particles in 'regulated mode', since current particles will staggered in 'free' mode (unregulated)
                }
                
            }
        }
        yield return null;
    }

    public IEnumerator StreamReset()
    {
        rowNumber = rowNumBase; //get override rownumber
        // Stops every coroutine on this object, including any StreamGrow chain, so only one chain
        // runs after the restart.
        StopAllCoroutines();
        GetComponent<ParticleSystem>().Clear();
        thisParticleEmission.enabled = false;
        if (SceneCtrl.streamsActive && !isDormant)
        {
            StartCoroutine(StreamGrow());
        }
        yield return null;
    }

    public void StreamsReset()
    {
        rowNumber = rowNumBase; //get override rownumber
        // StopCoroutine with a new enumerator does not match a running chain, so an existing
        // StreamGrow keeps going.
        StopCoroutine(StreamGrow());
        GetComponent<ParticleSystem>().Clear();
        thisParticleEmission.enabled = false;
        if (SceneCtrl.streamsActive && !isDormant)
        {
            StartCoroutine(StreamGrow());
        }
    }

    //Make the particles flat lines to represent "streamlines"
    public void StreamlineMode()
    {
        GetComponent<ParticleSystem>().Clear();
        thisParticleEmission.enabled = false;
        gameObject.GetComponent<ParticleSystemRenderer>().material = streamMat;
        ps.Stop();
        thisParticleMain.duration = 1;
        thisParticleMain.gravityModifier = 0;
        // A very long lifetime and zero speed keep particles in place as a persistent line; rate
        // over distance alone decides spacing.
        thisParticleMain.startLifetime = 10000;
        thisParticleMain.startSize = 0.06f;
        thisParticleMain.startSpeed = 0;
        thisParticleEmission.rateOverTime = 0;
        thisParticleEmission.rateOverDistance = streamEmission;
        thisParticleShape.radius = 0.01f;
        thisParticleColorLifetime.enabled = false;
        thisParticleSizeLifetime.enabled = false;
        ps.Play();
    }

    //Particles as windblown smoke
    public void SmokeMode()
    {
        GetComponent<ParticleSystem>().Clear();
        thisParticleEmission.enabled = false;
        gameObject.GetComponent<ParticleSystemRenderer>().material = smokeMat;
        ps.Stop();
        thisParticleMain.duration = 5;
        // Small gravity, short lifetime and a wide radius let smoke puffs drift and fade instead
        // of holding a line.
        thisParticleMain.gravityModifier = 0.025f;
        thisParticleMain.startLifetime = 5;
        thisParticleMain.startSize = 1;
        thisParticleMain.startSpeed = 0.3f;
        thisParticleMain.startColor = baseColor;
        thisParticleEmission.rateOverTime = 0;
        thisParticleEmission.rateOverDistance = smokeEmission;
        thisParticleShape.radius = 0.5f;
        thisParticleColorLifetime.enabled = true;
        thisParticleSizeLifetime.enabled = true;
        ps.Play();
    }

}
