/*
 * Runs a tap game on five cubes: one holding the centro role and four slot references around it,
 * one of which is painted azul at a time. Once the welcome screen is dismissed, Update drives each
 * frame. A coroutine repaints the slots on a timer. A tap picks a screen quadrant, ChangePos
 * slides this object onto the tapped cube, and ChangeCubes swaps that cube into the centro role
 * while it sinks and re-raises the board. Landing on azul scores a point. Landing on another
 * colour, or letting the two-second countdown run out, starts WaitForGameOver, which saves a new
 * best score and then switches OnGUI to the end panel.
 */
using System.Collections;
using UnityEngine;

public class Triangulo : MonoBehaviour
{
    /// <summary>
    /// Five cube Transforms assigned in the scene. Awake maps them onto the centro and four slot
    /// references, with cube1 as the first centro.
    /// </summary>
    public Transform cube0;
    public Transform cube1;
    public Transform cube2;
    public Transform cube3;
    public Transform cube4;

    /// <summary>
    /// Ends of the slide that ChangePos animates. Both keep this object's own y, so only x and z
    /// change.
    /// </summary>
    Vector3 startPosition;
    Vector3 targetPosition;

    /// <summary>
    /// startTime belongs to the current slide and startTimeCC to the current sink or rise phase in
    /// ChangeCubes. Each is captured once, on the first frame, through its firstTime flag.
    /// </summary>
    float startTime;
    float startTimeCC;
    /// <summary>
    /// Which slot was tapped: 1 esquerdaInferior, 2 esquerdaSuperior, 3 direitaInferior, 4
    /// direitaSuperior. The value selects the branch in ChangeCubes.
    /// </summary>
    int dir;

    /// <summary>
    /// These are role references, not fixed cubes. ChangeCubes swaps centro with the tapped slot,
    /// so the names follow board positions while the underlying cubes rotate through them.
    /// </summary>
    Transform direitaInferior;
    Transform direitaSuperior;
    Transform esquerdaInferior;
    Transform esquerdaSuperior;
    Transform centro;

    /// <summary>
    /// done and cubeDone stay false while ChangePos and ChangeCubes still have animation to run.
    /// The firstTime flags latch start times on the first frame of each animation or phase.
    /// </summary>
    bool done = true;
    bool cubeDone = true;
    bool firstTime = true;
    bool firstTimeCC = true;
    /// <summary>
    /// Divisor on every animation fraction, so doubling it doubles every slide, sink and rise
    /// duration.
    /// </summary>
    public float speed = 2.0f;

    public Material azul;
    public Material vermelho;

    /// <summary>
    /// phaseCenter steps ChangeCubes through sink (0), reposition (1), rise (2) and finish (3).
    /// pontos is the score of the current run.
    /// </summary>
    int phaseCenter = 0;
    int pontos = 0;

    public GUISkin gameSkin;
    GUIStyle pontoStyle;
    GUIStyle counterStyleW;
    GUIStyle counterStyleB;
    GUIStyle counterStyleBInside;
    GUIStyle endGame;
    GUIStyle endGameText;
    GUIStyle gameOverTextStyle;

    /// <summary>
    /// freeForDo lets only one WaitCubeRandomize run at a time. oldNumero is the last colour
    /// pattern and starts at 1, so the first pattern drawn is 2, 3 or 4.
    /// </summary>
    bool freeForDo = true;
    int oldNumero = 1;
    /// <summary>
    /// nextSecond is when the countdown next ticks. timeToEnd is the seconds left to tap, and every
    /// new slide resets it to 2.
    /// </summary>
    float nextSecond;
    int timeToEnd = 2;
    /// <summary>
    /// guiShow stays true through play and through the game-over delay. GameOver clears it, which
    /// makes OnGUI draw the end panel.
    /// </summary>
    bool guiShow = true;
    public Transform camera;
    public Texture2D blocoGameOver;
    public Texture2D btRetry;
    public Texture2D btRate;
    public Texture2D btShare;
    public Texture2D btStart;
    public Texture2D btSubmit;
    /// <summary>
    /// Once set by WaitForGameOver, this stops repaints, the countdown and input in Update.
    /// </summary>
    bool gameOver = false;
    int bestScore = 0;
    /// <summary>
    /// One-element buffers for SaveLoad, with index 0 holding the best score.
    /// </summary>
    int[] save = new int[1];
    int[] load = new int[1];
    bool welcomeScreen = true;
    public Transform share;
    /// <summary>
    /// Input lock, set on a tap and cleared only when ChangeCubes reaches its last phase. Taps
    /// during a slide or a board animation are therefore ignored.
    /// </summary>
    bool processing = false;
    public Transform ads;
    void Start()
    {
        pontoStyle = gameSkin.GetStyle("pontoStyle");
        counterStyleB = gameSkin.GetStyle("counterStyleB");
        counterStyleW = gameSkin.GetStyle("counterStyleW");
        counterStyleBInside = gameSkin.GetStyle("counterStyleBInside");
        endGame = gameSkin.GetStyle("endGame");
        endGameText = gameSkin.GetStyle("endGameText");
        gameOverTextStyle = gameSkin.GetStyle("gameOver");
        // The countdown's first tick comes one second after load.
        nextSecond = Time.time + 1.0f;
        // Puts this object over the starting centro cube while keeping its own height.
        transform.position = new Vector3(cube1.transform.position.x,transform.position.y,cube1.transform.position.z);
        // Copied from Persistent, which the Start button in OnGUI clears.
        welcomeScreen = Persistent.WelcomeScreen;
    }

    void Awake()
    {
        // Awake runs before Start, so the roles and the best score are set before the first Update
        // or OnGUI.
        esquerdaInferior = cube2;
        esquerdaSuperior = cube4;
        direitaInferior = cube3;
        direitaSuperior = cube0;
        centro = cube1;
        // A null result leaves bestScore at 0.
        load = SaveLoad.Load();
        if (load != null)
            bestScore = load[0];
    }


    void Update()
    {
        // While the welcome screen shows, nothing advances: no repaint, no countdown and no input.
        // Only OnGUI's Start button ends this state.
        if (welcomeScreen)
        {
        }
        else
        {
            // The slide and the board animation run side by side from the same tap, and each stops
            // itself by setting its own flag back.
            if (!done)
                ChangePos();
            if (!cubeDone)
                ChangeCubes();
            if (!gameOver)
                RandomizeCubes();
            // Counts down once per second. For example, with timeToEnd at 2 and no tap, it reaches
            // 0 about two seconds after the last slide began.
            if (Time.time > nextSecond && timeToEnd > 0 && !gameOver)
            {
                timeToEnd--;
                nextSecond = Time.time + 1.0f;
            }
            if (timeToEnd == 0 && !gameOver)
            {
                // WaitForGameOver sets gameOver before its first yield, so only one coroutine
                // starts here even though this condition is checked every frame.
                StartCoroutine(WaitForGameOver());
            }
            if (!gameOver && !processing)
                MouseOrTouchDetection();
        }
    }



    /// <summary>
    /// Maps a released left click or touch to one of four screen quadrants. Input.mousePosition has
    /// its origin at the bottom left, so y below Screen.height / 2.69 is the lower band; on a
    /// 1920-pixel-high screen the split is at about 714. Screen.width / 2 is integer division. A
    /// tap exactly on either split line matches no branch and does nothing.
    /// </summary>
    void MouseOrTouchDetection()
    {
        if (Input.GetMouseButtonUp(0))
        {
            if (Input.mousePosition.x < Screen.width / 2)
            {
                if (Input.mousePosition.y < Screen.height / 2.69f)
                {
                    // Every branch sets the same fields. It locks input, records a slide from here
                    // to the tapped cube at this object's height, and starts both ChangePos and
                    // ChangeCubes with its own dir.
                    processing = true;
                    startPosition = transform.position;
                    targetPosition = new Vector3(esquerdaInferior.transform.position.x, transform.position.y, esquerdaInferior.transform.position.z);
                    done = false;
                    dir = 1;
                    cubeDone = false;
                }
                if (Input.mousePosition.y > Screen.height / 2.69f)
                {
                    processing = true;
                    startPosition = transform.position;
                    targetPosition = new Vector3(esquerdaSuperior.transform.position.x, transform.position.y, esquerdaSuperior.transform.position.z);
                    done = false;
                    dir = 2;
                    cubeDone = false;
                }
            }
            if (Input.mousePosition.x > Screen.width / 2)
            {
                if (Input.mousePosition.y < Screen.height / 2.69f)
                {
                    processing = true;
                    startPosition = transform.position;
                    targetPosition = new Vector3(direitaInferior.transform.position.x, transform.position.y, direitaInferior.transform.position.z);
                    done = false;
                    dir = 3;
                    cubeDone = false;
                }
                if (Input.mousePosition.y > Screen.height / 2.69f)
                {
                    processing = true;
                    startPosition = transform.position;
                    targetPosition = new Vector3(direitaSuperior.transform.position.x, transform.position.y, direitaSuperior.transform.position.z);
                    done = false;
                    dir = 4;
                    cubeDone = false;
                }
            }

        }
    }

    /// <summary>
    /// Called every frame while cubeDone is false. Each dir branch runs the same four-phase machine
    /// with a different tapped slot. The phases are plain ifs rather than else-ifs, so the end of
    /// phase 0, the reposition in phase 1 and the start of phase 2 can all happen in one frame.
    /// </summary>
    void ChangeCubes()
    {
        if (dir == 1)
        {
            if (phaseCenter == 0)
            {
                // On the first frame only, this swaps roles so centro names the tapped cube and
                // the tapped slot names the old centro, then it scores. Colours are compared
                // rather than materials because Renderer.material can hand back a per-renderer
                // copy instead of the azul asset.
                if (firstTimeCC)
                {
                    startTimeCC = Time.time;
                    firstTimeCC = false;
                    Transform aux = centro;
                    centro = esquerdaInferior;
                    esquerdaInferior = aux;
                    if (centro.GetComponent<MeshRenderer>().material.color == azul.color)
                    {
                        pontos++;
                    }
                    else
                    {
                        // A wrong colour does not halt this machine; the sink and rise still
                        // finish while input stays off.
                        StartCoroutine(WaitForGameOver());
                    }
                }
                // Each cube lerps from where it is now, so it eases toward y -8 and lands exactly
                // only when its fraction reaches 1, where Lerp clamps. With speed 2, the old
                // centro's fraction (/2) reaches 1 at 0.4 s, the /4 cube at 0.8 s, the /3 cube at
                // about 0.6 s and the last cube at 0.2 s.
                float realTime = (Time.time - startTimeCC) * 10.0f;
                float orderSpeed = realTime / speed / 2;
                float orderSpeedt = realTime / speed / 4;
                float orderSpeedtt = realTime / speed / 3;
                float orderSpeedt4 = realTime / speed;
                esquerdaInferior.transform.position = Vector3.Lerp(esquerdaInferior.transform.position, new Vector3(esquerdaInferior.transform.position.x, -8f, esquerdaInferior.transform.position.z), orderSpeed);
                esquerdaSuperior.transform.position = Vector3.Lerp(esquerdaSuperior.transform.position, new Vector3(esquerdaSuperior.transform.position.x, -8f, esquerdaSuperior.transform.position.z), orderSpeedt);
                direitaInferior.transform.position = Vector3.Lerp(direitaInferior.transform.position, new Vector3(direitaInferior.transform.position.x, -8f, direitaInferior.transform.position.z), orderSpeedtt);
                direitaSuperior.transform.position = Vector3.Lerp(direitaSuperior.transform.position, new Vector3(direitaSuperior.transform.position.x, -8f, direitaSuperior.transform.position.z), orderSpeedt4);
                // Only the old centro's arrival ends this phase. Slower cubes may still be above
                // -8, but phase 1 sets every y to -8 anyway.
                if (esquerdaInferior.transform.position.y <= -8.0f)
                {
                    phaseCenter = 1;
                    firstTimeCC = true;
                }
            }
            // Rebuilds the board at depth. The old centro goes 0.4 (0.28 + 0.12) along -x from the
            // new centro, and the other three slots shift by the same amount, while centro itself
            // is not moved.
            if (esquerdaInferior.transform.position.y < -7.7 && phaseCenter == 1)
            {
                esquerdaInferior.transform.position = new Vector3(centro.transform.position.x - 0.28f - 0.12f, -8, centro.transform.position.z);
                esquerdaSuperior.transform.position = new Vector3(esquerdaSuperior.transform.position.x - 0.28f - 0.12f, -8, esquerdaSuperior.transform.position.z);
                direitaInferior.transform.position = new Vector3(direitaInferior.transform.position.x - 0.28f - 0.12f, -8, direitaInferior.transform.position.z);
                direitaSuperior.transform.position = new Vector3(direitaSuperior.transform.position.x - 0.28f - 0.12f, -8, direitaSuperior.transform.position.z);
                phaseCenter = 2;
            }
            // Raises every slot back to y -3.013 with the fractions reassigned, so the old centro
            // now uses the slowest one (/4). With speed 2 it lands at 0.8 s, after the others at
            // 0.2, 0.4 and 0.6 s, and its arrival ends the phase.
            if (phaseCenter == 2)
            {
                if (firstTimeCC)
                {
                    startTimeCC = Time.time;
                    firstTimeCC = false;
                }
                float realTime = (Time.time - startTimeCC) * 10.0f;
                float orderSpeedt = realTime / speed / 4;
                float orderSpeedtt = realTime / speed / 3;
                float orderSpeed = realTime / speed / 2;
                float orderSpeedt4 = realTime / speed;
                esquerdaInferior.transform.position = Vector3.Lerp(esquerdaInferior.transform.position, new Vector3(esquerdaInferior.transform.position.x, -3.013f, esquerdaInferior.transform.position.z), orderSpeedt);
                esquerdaSuperior.transform.position = Vector3.Lerp(esquerdaSuperior.transform.position, new Vector3(esquerdaSuperior.transform.position.x, -3.013f, esquerdaSuperior.transform.position.z), orderSpeedtt);
                direitaInferior.transform.position = Vector3.Lerp(direitaInferior.transform.position, new Vector3(direitaInferior.transform.position.x, -3.013f, direitaInferior.transform.position.z), orderSpeed);
                direitaSuperior.transform.position = Vector3.Lerp(direitaSuperior.transform.position, new Vector3(direitaSuperior.transform.position.x, -3.013f, direitaSuperior.transform.position.z), orderSpeedt4);

                if (esquerdaInferior.transform.position.y >= -3.013f)
                {
                    phaseCenter = 3;
                    firstTimeCC = true;
                }

            }
            // Resets the machine for the next tap and unlocks input. At speed 2 a whole move takes
            // about 1.2 s, well after ChangePos finishes its 0.2 s slide.
            if (phaseCenter == 3)
            {
                phaseCenter = 0;
                processing = false;
                cubeDone = true;
            }

        }
        else if (dir == 2)
        {
            // Same phases as dir 1, with esquerdaSuperior as the tapped slot and the board
            // shifting 0.4 along +z.
            if (phaseCenter == 0)
            {
                if (firstTimeCC)
                {
                    startTimeCC = Time.time;
                    firstTimeCC = false;
                    Transform aux = centro;
                    centro = esquerdaSuperior;
                    esquerdaSuperior = aux;
                    if (centro.GetComponent<MeshRenderer>().material.color == azul.color)
                    {
                        pontos++;
                    }
                    else
                    {
                        StartCoroutine(WaitForGameOver());
                    }
                }
                float realTime = (Time.time - startTimeCC) * 10.0f;
                float orderSpeed = realTime / speed / 2;
                float orderSpeedt = realTime / speed / 4;
                float orderSpeedtt = realTime / speed / 3;
                float orderSpeedt4 = realTime / speed;
                esquerdaSuperior.transform.position = Vector3.Lerp(esquerdaSuperior.transform.position, new Vector3(esquerdaSuperior.transform.position.x, -8f, esquerdaSuperior.transform.position.z), orderSpeed);
                esquerdaInferior.transform.position = Vector3.Lerp(esquerdaInferior.transform.position, new Vector3(esquerdaInferior.transform.position.x, -8f, esquerdaInferior.transform.position.z), orderSpeedt);
                direitaInferior.transform.position = Vector3.Lerp(direitaInferior.transform.position, new Vector3(direitaInferior.transform.position.x, -8f, direitaInferior.transform.position.z), orderSpeedtt);
                direitaSuperior.transform.position = Vector3.Lerp(direitaSuperior.transform.position, new Vector3(direitaSuperior.transform.position.x, -8f, direitaSuperior.transform.position.z), orderSpeedt4);

                if (esquerdaSuperior.transform.position.y <= -8.0f)
                {
                    phaseCenter = 1;
                    firstTimeCC = true;
                }
            }
            if (esquerdaSuperior.transform.position.y < -7.7 && phaseCenter == 1)
            {
                esquerdaSuperior.transform.position = new Vector3(centro.transform.position.x, -8, centro.transform.position.z + 0.28f + 0.12f);
                esquerdaInferior.transform.position = new Vector3(esquerdaInferior.transform.position.x, -8, esquerdaInferior.transform.position.z + 0.28f + 0.12f);
                direitaInferior.transform.position = new Vector3(direitaInferior.transform.position.x, -8, direitaInferior.transform.position.z + 0.28f + 0.12f);
                direitaSuperior.transform.position = new Vector3(direitaSuperior.transform.position.x, -8, direitaSuperior.transform.position.z + 0.28f + 0.12f);
                phaseCenter = 2;
            }
            if (phaseCenter == 2)
            {
                if (firstTimeCC)
                {
                    startTimeCC = Time.time;
                    firstTimeCC = false;
                }
                float realTime = (Time.time - startTimeCC) * 10.0f;
                float orderSpeedt = realTime / speed / 4;
                float orderSpeedtt = realTime / speed / 3;
                float orderSpeed = realTime / speed / 2;
                float orderSpeedt4 = realTime / speed;
                esquerdaSuperior.transform.position = Vector3.Lerp(esquerdaSuperior.transform.position, new Vector3(esquerdaSuperior.transform.position.x, -3.013f, esquerdaSuperior.transform.position.z), orderSpeedt);
                esquerdaInferior.transform.position = Vector3.Lerp(esquerdaInferior.transform.position, new Vector3(esquerdaInferior.transform.position.x, -3.013f, esquerdaInferior.transform.position.z), orderSpeedtt);
                direitaInferior.transform.position = Vector3.Lerp(direitaInferior.transform.position, new Vector3(direitaInferior.transform.position.x, -3.013f, direitaInferior.transform.position.z), orderSpeed);
                direitaSuperior.transform.position = Vector3.Lerp(direitaSuperior.transform.position, new Vector3(direitaSuperior.transform.position.x, -3.013f, direitaSuperior.transform.position.z), orderSpeedt4);
                if (esquerdaSuperior.transform.position.y >= -3.013f)
                {
                    phaseCenter = 3;
                    firstTimeCC = true;
                }

            }
            if (phaseCenter == 3)
            {
                phaseCenter = 0;
                processing = false;
                cubeDone = true;
            }
        }
        else if (dir == 3)
        {
            // dir 3 uses direitaInferior as the tapped slot, and the board shifts 0.4 along -z.
            if (phaseCenter == 0)
            {
                if (firstTimeCC)
                {
                    startTimeCC = Time.time;
                    firstTimeCC = false;
                    Transform aux = centro;
                    centro = direitaInferior;
                    direitaInferior = aux;
                    if (centro.GetComponent<MeshRenderer>().material.color == azul.color)
                    {
                        pontos++;
                    }
                    else
                    {
                        StartCoroutine(WaitForGameOver());
                    }
                }
                float realTime = (Time.time - startTimeCC) * 10.0f;
                float orderSpeed = realTime / speed / 2;
                float orderSpeedt = realTime / speed / 4;
                float orderSpeedtt = realTime / speed / 3;
                float orderSpeedt4 = realTime / speed;
                direitaInferior.transform.position = Vector3.Lerp(direitaInferior.transform.position, new Vector3(direitaInferior.transform.position.x, -8f, direitaInferior.transform.position.z), orderSpeed);
                esquerdaInferior.transform.position = Vector3.Lerp(esquerdaInferior.transform.position, new Vector3(esquerdaInferior.transform.position.x, -8f, esquerdaInferior.transform.position.z), orderSpeedt);
                esquerdaSuperior.transform.position = Vector3.Lerp(esquerdaSuperior.transform.position, new Vector3(esquerdaSuperior.transform.position.x, -8f, esquerdaSuperior.transform.position.z), orderSpeedtt);
                direitaSuperior.transform.position = Vector3.Lerp(direitaSuperior.transform.position, new Vector3(direitaSuperior.transform.position.x, -8f, direitaSuperior.transform.position.z), orderSpeedt4);

                if (direitaInferior.transform.position.y <= -8.0f)
                {
                    phaseCenter = 1;
                    firstTimeCC = true;
                }
            }
            if (direitaInferior.transform.position.y < -7.7 && phaseCenter == 1)
            {
                direitaInferior.transform.position = new Vector3(centro.transform.position.x, -8, centro.transform.position.z - 0.28f - 0.12f);
                esquerdaInferior.transform.position = new Vector3(esquerdaInferior.transform.position.x, -8, esquerdaInferior.transform.position.z - 0.28f - 0.12f);
                esquerdaSuperior.transform.position = new Vector3(esquerdaSuperior.transform.position.x, -8, esquerdaSuperior.transform.position.z - 0.28f - 0.12f);
                direitaSuperior.transform.position = new Vector3(direitaSuperior.transform.position.x, -8, direitaSuperior.transform.position.z - 0.28f - 0.12f);
                phaseCenter = 2;
            }
            if (phaseCenter == 2)
            {
                if (firstTimeCC)
                {
                    startTimeCC = Time.time;
                    firstTimeCC = false;
                }
                float realTime = (Time.time - startTimeCC) * 10.0f;
                float orderSpeedt = realTime / speed / 4;
                float orderSpeedtt = realTime / speed / 3;
                float orderSpeed = realTime / speed / 2;
                float orderSpeedt4 = realTime / speed;
                direitaInferior.transform.position = Vector3.Lerp(direitaInferior.transform.position, new Vector3(direitaInferior.transform.position.x, -3.013f, direitaInferior.transform.position.z), orderSpeedt);
                esquerdaInferior.transform.position = Vector3.Lerp(esquerdaInferior.transform.position, new Vector3(esquerdaInferior.transform.position.x, -3.013f, esquerdaInferior.transform.position.z), orderSpeedtt);
                esquerdaSuperior.transform.position = Vector3.Lerp(esquerdaSuperior.transform.position, new Vector3(esquerdaSuperior.transform.position.x, -3.013f, esquerdaSuperior.transform.position.z), orderSpeed);
                direitaSuperior.transform.position = Vector3.Lerp(direitaSuperior.transform.position, new Vector3(direitaSuperior.transform.position.x, -3.013f, direitaSuperior.transform.position.z), orderSpeedt4);
                if (direitaInferior.transform.position.y >= -3.013f)
                {
                    phaseCenter = 3;
                    firstTimeCC = true;
                }

            }
            if (phaseCenter == 3)
            {
                phaseCenter = 0;
                processing = false;
                cubeDone = true;
            }
        }
        else if (dir == 4)
        {
            // dir 4 uses direitaSuperior as the tapped slot, and the board shifts 0.4 along +x.
            if (phaseCenter == 0)
            {
                if (firstTimeCC)
                {
                    startTimeCC = Time.time;
                    firstTimeCC = false;
                    Transform aux = centro;
                    centro = direitaSuperior;
                    direitaSuperior = aux;
                    if (centro.GetComponent<MeshRenderer>().material.color == azul.color)
                    {
                        pontos++;
                    }
                    else
                    {
                        StartCoroutine(WaitForGameOver());
                    }
                }
                float realTime = (Time.time - startTimeCC) * 10.0f;
                float orderSpeed = realTime / speed / 2;
                float orderSpeedt = realTime / speed / 4;
                float orderSpeedtt = realTime / speed / 3;
                float orderSpeedt4 = realTime / speed;
                direitaSuperior.transform.position = Vector3.Lerp(direitaSuperior.transform.position, new Vector3(direitaSuperior.transform.position.x, -8f, direitaSuperior.transform.position.z), orderSpeed);
                esquerdaSuperior.transform.position = Vector3.Lerp(esquerdaSuperior.transform.position, new Vector3(esquerdaSuperior.transform.position.x, -8f, esquerdaSuperior.transform.position.z), orderSpeedt);
                direitaInferior.transform.position = Vector3.Lerp(direitaInferior.transform.position, new Vector3(direitaInferior.transform.position.x, -8f, direitaInferior.transform.position.z), orderSpeedtt);
                esquerdaInferior.transform.position = Vector3.Lerp(esquerdaInferior.transform.position, new Vector3(esquerdaInferior.transform.position.x, -8f, esquerdaInferior.transform.position.z), orderSpeedt4);

                if (direitaSuperior.transform.position.y <= -8.0f)
                {
                    phaseCenter = 1;
                    firstTimeCC = true;
                }
            }
            if (direitaSuperior.transform.position.y < -7.7 && phaseCenter == 1)
            {
                direitaSuperior.transform.position = new Vector3(centro.transform.position.x + 0.28f + 0.12f, -8, centro.transform.position.z);
                esquerdaSuperior.transform.position = new Vector3(esquerdaSuperior.transform.position.x + 0.28f + 0.12f, -8, esquerdaSuperior.transform.position.z);
                direitaInferior.transform.position = new Vector3(direitaInferior.transform.position.x + 0.28f + 0.12f, -8, direitaInferior.transform.position.z);
                esquerdaInferior.transform.position = new Vector3(esquerdaInferior.transform.position.x + 0.28f + 0.12f, -8, esquerdaInferior.transform.position.z);
                phaseCenter = 2;
            }
            if (phaseCenter == 2)
            {
                if (firstTimeCC)
                {
                    startTimeCC = Time.time;
                    firstTimeCC = false;
                }
                float realTime = (Time.time - startTimeCC) * 10.0f;
                float orderSpeedt = realTime / speed / 4;
                float orderSpeedtt = realTime / speed / 3;
                float orderSpeed = realTime / speed / 2;
                float orderSpeedt4 = realTime / speed;
                direitaSuperior.transform.position = Vector3.Lerp(direitaSuperior.transform.position, new Vector3(direitaSuperior.transform.position.x, -3.013f, direitaSuperior.transform.position.z), orderSpeedt);
                esquerdaSuperior.transform.position = Vector3.Lerp(esquerdaSuperior.transform.position, new Vector3(esquerdaSuperior.transform.position.x, -3.013f, esquerdaSuperior.transform.position.z), orderSpeedtt);
                direitaInferior.transform.position = Vector3.Lerp(direitaInferior.transform.position, new Vector3(direitaInferior.transform.position.x, -3.013f, direitaInferior.transform.position.z), orderSpeed);
                esquerdaInferior.transform.position = Vector3.Lerp(esquerdaInferior.transform.position, new Vector3(esquerdaInferior.transform.position.x, -3.013f, esquerdaInferior.transform.position.z), orderSpeedt4);
                if (direitaSuperior.transform.position.y >= -3.013f)
                {
                    phaseCenter = 3;
                    firstTimeCC = true;
                }

            }
            if (phaseCenter == 3)
            {
                phaseCenter = 0;
                processing = false;
                cubeDone = true;
            }
        }
    }
    /// <summary>
    /// Slides the piece from startPosition to targetPosition. The fraction is elapsed × 10 / speed,
    /// so with speed 2 the slide takes 0.2 s.
    /// </summary>
    void ChangePos()
    {
        // On the first frame of each slide, this latches the start time and gives the player a
        // fresh two seconds, counted from now, to make the next tap.
        if (firstTime)
        {
            startTime = Time.time;
            firstTime = false;
            timeToEnd = 2;
            nextSecond = Time.time + 1.0f;
        }
        float realTime = (Time.time - startTime) * 10.0f;
        float orderSpeed = realTime / speed;
        // Unlike ChangeCubes, this lerps from the fixed startPosition, so the motion is linear
        // rather than eased.
        transform.position = Vector3.Lerp(startPosition, targetPosition, orderSpeed);
        // The exact equality holds only because Lerp clamps the fraction to 1 and then returns
        // targetPosition itself.
        if (transform.position == targetPosition)
        {
            // Clearing firstTime lets the next tap latch a new start time.
            done = true;
            firstTime = true;
        }
    }

    /// <summary>
    /// Called every frame while the game runs. freeForDo is cleared right after StartCoroutine, so
    /// no second repaint is queued until the current one finishes.
    /// </summary>
    void RandomizeCubes()
    {
        if (freeForDo)
        {
            StartCoroutine(WaitCubeRandomize());
            freeForDo = false;
        }
    }
    IEnumerator WaitCubeRandomize()
    {
        // Delay before each repaint depends on the score: 0.8 s up to 20 points, 0.6 s from 21 to
        // 80, and 0.5 s above 80.
        if (pontos > 20 && pontos <= 80)
            yield return new WaitForSeconds(0.6f);
        else if (pontos > 40)
            yield return new WaitForSeconds(0.5f);
        else
            yield return new WaitForSeconds(0.8f);
        // With int arguments, Random.Range excludes the max, so numero is 1 to 4. The loop rerolls
        // until it differs from the last pattern, so two repaints in a row never pick the same
        // one.
        int numero = UnityEngine.Random.Range(1, 5);
        while (numero == oldNumero)
        {
            numero = UnityEngine.Random.Range(1, 5);
        }
        oldNumero = numero;
        // Paints exactly one slot azul and the other three vermelho; centro is never repainted
        // here. The slot references are read after the wait, so they reflect any swap ChangeCubes
        // made in the meantime.
        switch (oldNumero)
        {
            case 1:
                esquerdaInferior.GetComponent<MeshRenderer>().material = azul;
                esquerdaSuperior.GetComponent<MeshRenderer>().material = vermelho;
                direitaInferior.GetComponent<MeshRenderer>().material = vermelho;
                direitaSuperior.GetComponent<MeshRenderer>().material = vermelho;
                break;
            case 2:
                esquerdaInferior.GetComponent<MeshRenderer>().material = vermelho;
                esquerdaSuperior.GetComponent<MeshRenderer>().material = azul;
                direitaInferior.GetComponent<MeshRenderer>().material = vermelho;
                direitaSuperior.GetComponent<MeshRenderer>().material = vermelho;
                break;
            case 3:
                esquerdaInferior.GetComponent<MeshRenderer>().material = vermelho;
                esquerdaSuperior.GetComponent<MeshRenderer>().material = vermelho;
                direitaInferior.GetComponent<MeshRenderer>().material = azul;
                direitaSuperior.GetComponent<MeshRenderer>().material = vermelho;
                break;
            case 4:
                esquerdaInferior.GetComponent<MeshRenderer>().material = vermelho;
                esquerdaSuperior.GetComponent<MeshRenderer>().material = vermelho;
                direitaInferior.GetComponent<MeshRenderer>().material = vermelho;
                direitaSuperior.GetComponent<MeshRenderer>().material = azul;
                break;
        }
        // Re-arms RandomizeCubes. After gameOver, Update stops calling it, but a repaint already
        // waiting still finishes once.
        freeForDo = true;
    }
    /// <summary>
    /// OnGUI can run several times per frame, once per GUI event. Its three branches are the
    /// welcome screen, the game-over panel (guiShow false) and the in-game HUD.
    /// </summary>
    void OnGUI()
    {
        // An unstyled GUIStyle draws the button textures with no skin background or padding.
        GUIStyle style = new GUIStyle();
        style.padding = new RectOffset(0, 0, 0, 0);
        int offset = 25;
        if (welcomeScreen)
        {
            GUI.Label(new Rect(Screen.width / 2 - offset, Screen.height / 13, 50, 30), "CrossWalk", gameOverTextStyle);
            if (GUI.Button(new Rect(Screen.width / 2 - 50, Screen.height / 2.92f, 100, 50), btStart,style))
            {
                // Clears the persistent flag, which Start copies when the scene loads. nextSecond
                // is reset so the first tick comes a full second from now rather than from load
                // time.
                Persistent.WelcomeScreen = false;
                welcomeScreen = false;
                nextSecond = Time.time + 1.0f;
            }
        }
        else if (!guiShow)
        {
            if (GUI.Button(new Rect(Screen.width / 2 - 50, Screen.height / 1.92f, 100, 50), btRetry,style))
            {
                RestartGame();
            }
            if (GUI.Button(new Rect(Screen.width / 2 - 50, Screen.height / 1.62f, 100, 50), btShare,style))
            {
                // Shares the best score, not the score of this run.
                share.GetComponent<Share>().ShareThis(bestScore);
            }
            if (GUI.Button(new Rect(Screen.width / 2 - 50, Screen.height / 1.4f, 100, 50), btRate,style))
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=lannera.crosswalk");
            }
            if (GUI.Button(new Rect(Screen.width / 2 - 75, Screen.height / 1.2f, 150, 50), btSubmit,style))
            {
                // Reports the stored best score, not the score of this run. The callback opens the
                // leaderboard whether or not the report succeeded.
                Social.ReportScore(bestScore, "YOUR_LEADERBOARD_ID", (bool success) =>
                {
                    Social.ShowLeaderboardUI();
                });
            }
            // DrawTexture is limited to Repaint because OnGUI also runs for layout and input
            // events, which would otherwise draw the panel again.
            if (Event.current.type.Equals(EventType.Repaint))
                Graphics.DrawTexture(new Rect(Screen.width / 2 - 100, Screen.height / 6, 200, 200), blocoGameOver);
            GUI.Label(new Rect(Screen.width / 2 - offset, Screen.height / 13, 50, 30), "Game Over", gameOverTextStyle);
            GUI.Label(new Rect(Screen.width / 2 - offset, Screen.height / 4.87f, 50, 30), "Best Score", endGameText);
            GUI.Label(new Rect(Screen.width / 2 - offset, Screen.height / 3.9f, 50, 30), bestScore.ToString(), endGame);
            GUI.Label(new Rect(Screen.width / 2 - offset, Screen.height / 3.12f, 50, 30), "Score", endGameText);
            GUI.Label(new Rect(Screen.width / 2 - offset, Screen.height / 2.67f, 50, 30), pontos.ToString(), endGame);

        }
        else if (guiShow)
        {
            // HUD shows the score at the top left and the seconds left to tap near the screen
            // centre.
            GUI.Label(new Rect(20, 10, 150, 30), pontos.ToString(), pontoStyle);
            GUI.Label(new Rect(Screen.width / 2 - offset, Screen.height / 2 - 50, 50, 30), timeToEnd.ToString(), counterStyleB);
        }
    }
    /// <summary>
    /// Ends the run. gameOver is set before the first yield, so Update stops input, repaints and
    /// its own timeout call from the frame this starts.
    /// </summary>
    IEnumerator WaitForGameOver()
    {
        // A new best score is kept in memory and written through SaveLoad before anything else
        // happens.
        if (pontos > bestScore)
        {
            bestScore = pontos;
            save[0] = pontos;
            SaveLoad.Save(save);
        }
        gameOver = true;
        // GetComponentInChildren checks the GameObject itself before its children, so piramid is
        // this object's own Transform. The Animator found may sit on it or on a child.
        Transform piramid = gameObject.GetComponentInChildren<Transform>();
        piramid.gameObject.GetComponentInChildren<Animator>().SetBool("stop", true);
        // Adding a Rigidbody hands the object to physics, so with default gravity it falls now
        // that nothing drives it.
        piramid.gameObject.AddComponent<Rigidbody>();
        // The 1.5 s delay lets that fall play out before the end panel replaces the HUD.
        yield return new WaitForSeconds(1.5f);
        GameOver();
    }
    /// <summary>
    /// Shows an ad, switches OnGUI from the HUD to the end panel by clearing guiShow, and tells the
    /// camera script the game is over.
    /// </summary>
    void GameOver()
    {
        AdBuddizBinding.ShowAd();
        guiShow = false;
        camera.gameObject.GetComponent<CameraScript>().SetGameOver(true);
    }
    void DetectMouseOrTouchInGameOver()
    { }
    /// <summary>
    /// Reloads the active scene by name, which recreates this component with fresh field values.
    /// Awake then reloads the best score through SaveLoad.
    /// </summary>
    void RestartGame()
    {
        Application.LoadLevel(Application.loadedLevelName);
    }
}
