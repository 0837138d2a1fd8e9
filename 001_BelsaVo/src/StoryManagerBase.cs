/*
 * Drives timed playback of a node sequence with attached sound. InitializeSounds walks the nodes
 * from Game.Root, loads each node's sound or spoken comment, and stores a SndData timeline slot in
 * the node's Tag; the slot lengths add up to Duration. Update runs per call while playing: it
 * advances CurrentPosition from elapsed game seconds, moves Game to the next node when the current
 * slot ends, and speaks that node's sound. Setting CurrentPosition seeks through JumpTo, which
 * picks the node whose slot holds the position and lines the speaker up with it. InitializeSounds
 * must run first, because Update and JumpTo cast each node's Tag to SndData.
 */
using System;
using System.Linq;
using BelsaVo;
using BelsaVo.Xna;

namespace BelsaVo
{
  public abstract class StoryManagerBase<NODE> where NODE : GameNodeBase<NODE>
  {
    public abstract GameSequenceBase<NODE> Game { get; set; }
    /// <summary>
    /// 数据总时长
    /// </summary>
    public abstract int Duration { get; set; }

    /// <summary>
    /// One slot on the timeline, in position units of a tenth of a second (Update adds seconds ×
    /// 10); EndTime is exclusive.
    /// </summary>
    public class SndData
    {
      public int BeginTime { get; set; }
      public int Duration { get; set; }
      public int EndTime { get { return BeginTime + Duration; } }
      /// <summary>
      /// True for positions in [BeginTime, EndTime): BeginTime 10 with Duration 5 holds 10 to 14
      /// but not 15, and a zero Duration holds nothing.
      /// </summary>
      public bool Is时间点位于(int position)
      {
        int tmp = position - BeginTime;
        return tmp >= 0 && tmp < Duration;
      }
      public ResSndItem SndItem { get; set; }

      public SndData(int beginTime, int duration, ResSndItem sndItem)
      {
        BeginTime = beginTime;
        Duration = duration;
        SndItem = sndItem;
      }
    }
    /// <summary>
    /// Valid only after InitializeSounds has set every node's Tag.
    /// </summary>
    protected SndData CurrSndData { get { return (SndData)Game.Current.Tag; } }

    public bool Modified
    {
      get { return Game.Modified; }
      set { Game.Modified = value; }
    }
    int currentPosition;
    public int CurrentPosition
    {
      get { return currentPosition; }
      set
      {
        // Only a real change seeks; moveBack records a backward seek, so JumpTo can pick up the
        // last sounded node it passes on the way.
        if (currentPosition != value)
        {
          moveBack = currentPosition > value;
          JumpTo(currentPosition = value);
        }
      }
    }
    bool moveBack;
    protected float currSeconds;
    /// <summary>
    /// startPosition is the position when Play or Resume ran, and currSeconds counts the seconds
    /// since then.
    /// </summary>
    protected int currentTc, startPosition;
    public bool ReadOnly { get; set; }
    public bool IsPlaying { get; private set; }
    public bool IsPaused { get; private set; }
    /// <summary>
    /// 是否已经停止播放。只有当IsPlaying=false时，IsStopped=true才有意义，否则，IsStopped为任意值。
    /// </summary>
    public bool IsStopped { get; private set; }
    public StoryManagerBase()
    {
      IsPaused = false;
      IsStopped = true;
      IsPlaying = false;
    }

    public event EventHandler Ending;
    public void Update()
    {
      if (!IsPlaying)
        return;

      currSeconds += ActionManagement.ElapsedGameSeconds;
      // The position is rebuilt from the start point instead of accumulated, so rounding does not
      // drift: start 30 with 2.55 s elapsed gives 30 + 25 = 55. Writing the field skips JumpTo.
      currentPosition = startPosition + (int)(currSeconds * 10);
      // Moves at most one node per call.
      if (Game.HasNext && currentPosition >= CurrSndData.EndTime)
      {
        Game.MoveNext();
        if (CurrSndData.SndItem != null)// 可能遇到等待节点。
        {
          Page.Snd.SpeakItem(CurrSndData.SndItem, null);
          playingSndNode = CurrSndData;
        }
      }
      if (currentPosition >= Duration)
        Stop();
    }

    /// <summary>
    /// Gaps in position units: 4 is added after a node's own sound, and 6 is used for a node with
    /// neither sound nor duration.
    /// </summary>
    protected int 节点间延时 = 4, 空节点延时 = 6;
    protected void InitializeSounds()
    {
      // restSoundTime carries the part of a sound that outlasts its node's fixed Duration, so the
      // silent nodes after it can wait for it.
      int beginTime = 0, restSoundTime = 0;
      for (NODE ciNode = Game.Root; ciNode != null; ciNode = ciNode.Next)
      {
        int duration;
        ResSndItem sndItem = null;
        if (ciNode.HasSnd)
        {
          sndItem = Page.Snd.Load(ciNode.Snd);
          int sndDuration = (int)sndItem.Data.Duration / 100;
          if (ciNode.Duration == 0)
          {
            duration = sndDuration + 节点间延时;
            restSoundTime = 0;
          }
          else
          {
            duration = ciNode.Duration;
            // A sound of 50 in a node with Duration 30 gives a slot of 30 and carries 20.
            restSoundTime = Math.Max(0, sndDuration - duration);
          }
        }
        else if (ciNode.HasComment)
        {
          sndItem = Page.Snd.LoadFromText(ciNode.Comment);
          int sndDuration = sndItem == null ? 0 : (int)sndItem.Data.Duration / 100;
          if (ciNode.Duration == 0)
          {
            duration = sndDuration + 节点间延时;
            restSoundTime = 0;
          }
          else
          {
            duration = ciNode.Duration;
            restSoundTime = Math.Max(0, sndDuration - duration);
          }
        }
        else if (ciNode.Duration > 0)
        {
          duration = ciNode.Duration;
          if (restSoundTime > 0)
            restSoundTime = Math.Max(0, restSoundTime - duration);
        }
        else
        {
          if (restSoundTime > 0)
          {
            // An untimed silent node waits out the rest plus the gap, so 5 left gives a slot of 9.
            duration = restSoundTime + 节点间延时;
            restSoundTime = 0;
          }
          else
            duration = 空节点延时;
        }
        ciNode.Tag = new SndData(beginTime, duration, sndItem);
        beginTime += duration;
      }
      // The slots run back to back from 0, so their sum is the total length.
      Duration = beginTime;
    }

    public void Play()
    {
      currSeconds = 0;
      IsPlaying = true;
      startPosition = currentPosition;
      IsPaused = IsStopped = false;
      // Play restarts the remembered sound through SpeakItem, whereas Resume hands it to
      // Speaker.Play.
      if (playingSndNode != null && playingSndNode.SndItem != null)
        Page.Snd.SpeakItem(playingSndNode.SndItem, null);
    }
    public void Stop()
    {
      IsPlaying = false;
      IsPaused = false;
      IsStopped = true;
      Page.Snd.Speaker.Stop();
      // Fires on every Stop, including the one Update makes at the end of the timeline.
      if (Ending != null)
        Ending(this, EventArgs.Empty);
    }

    public void Pause()
    {
      IsPlaying = false;
      IsPaused = true;
      IsStopped = false;
      if (playingSndNode != null && playingSndNode.SndItem != null)
        Page.Snd.Speaker.Pause();
    }
    public void Resume()
    {
      currSeconds = 0;
      IsPlaying = true;
      startPosition = currentPosition;
      IsPaused = IsStopped = false;
      if (playingSndNode != null && playingSndNode.SndItem != null)
        Page.Snd.Speaker.Play(playingSndNode.SndItem, null);
    }

    protected SndData playingSndNode;
    /// <summary>
    /// Scans from Root for the first slot that holds position and stops at the last node if none
    /// does. On a backward seek, playingSndNode becomes the latest sounded node up to the target.
    /// </summary>
    void JumpTo(int position)
    {
      NODE node = Game.Root;
      SndData snd;
      for (; node.HasNext; node = node.Next)
      {
        snd = node.Tag as SndData;
        if (snd.SndItem != null && moveBack)
          playingSndNode = snd;
        if (snd.Is时间点位于(position))
          break;
      }
      if (node != Game.Current)
        Game.MoveCurrentTo(node);

      SndData ciSndData = CurrSndData;
      if (ciSndData.SndItem == null)
      {
        if (playingSndNode != null)
        {
          // Keeps the previous sound only while the position still lies inside it, compared at the
          // sound data's scale (position × 100); otherwise the speaker stops.
          if ((playingSndNode.SndItem.Data.Duration + playingSndNode.BeginTime * 100 < currentPosition * 100 ||
            playingSndNode.BeginTime * 100 > currentPosition * 100))
          {
            Page.Snd.Speaker.Stop();
            playingSndNode = null;
          }
          else
            playingSndNode.SndItem.Data.CurrentPosition = (currentPosition - playingSndNode.BeginTime) * 100;
          return;
        }
        else
        {
          playingSndNode = null;
          return;
        }
      }
      if (ciSndData != playingSndNode)
      {
        if (playingSndNode != null)
          Page.Snd.Speaker.Stop();
        playingSndNode = ciSndData;
      }
      // Seeks the sound to the offset within its slot: position 55 in a slot starting at 40 gives
      // 1500.
      playingSndNode.SndItem.Data.CurrentPosition = (currentPosition - playingSndNode.BeginTime) * 100;
    }

    protected PageServiceBase Page;
  }
}
