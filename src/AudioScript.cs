/*
 * Central audio player kept as one static instance that survives scene loads. Game code calls its
 * public Play methods, and each one maps to a fixed index in a clip array assigned in the
 * inspector. One-shot effects go to the first idle source in a small pool, while music and
 * ambience each run on their own dedicated source. The stored music and effect volumes are applied
 * when a scene track or a set of external sources starts, and the setters save them through
 * whichever scene manager exists. Pause and resume reach music, ambience, scene character
 * footsteps and the ambient sources registered by the latest scene Play call.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AudioScript : MonoBehaviour {
    /// <summary>
    /// Static instance claimed by the first Awake; other scripts reach the player through it.
    /// </summary>
    public static AudioScript audio;

    /// <summary>
    /// Stored music volume, starting at 1.0, which the scene Play methods and PlayAmbientSound
    /// apply before they start a track.
    /// </summary>
    float bgmVolume = 1.0f;
    public float BGMVolume
    {
        get { return bgmVolume; }
        set { bgmVolume = value; }
    }

    /// <summary>
    /// Stored effect volume, which SetSFXVolume pushes to the pool and the one-argument
    /// SetOtherAudioSource pushes to outside sources.
    /// </summary>
    float sfxVolume = 1.0f;
    public float SFXVolume
    {
        get { return sfxVolume; }
        set { sfxVolume = value; }
    }

    /// <summary>
    /// Effect clips are addressed by fixed index from the Play methods below. The highest index
    /// used is 23, so the array needs at least 24 entries.
    /// </summary>
    [SerializeField]
    AudioClip[] soundClips;

    [SerializeField]
    AudioClip[] enemyMeleeType1Clips;

    [SerializeField]
    AudioClip[] enemyMeleeType2Clips;

    [SerializeField]
    AudioClip[] enemyRangeType1Clips;

    [SerializeField]
    AudioClip[] bossType1Clips;

    /// <summary>
    /// Each player clip array is read at indices 0 to 5: 0 to 2 are random attacks, 3 and 4 are
    /// random hit reactions, and 5 is the skill.
    /// </summary>
    [SerializeField]
    AudioClip[] playerMaleSwordmanClips;

    [SerializeField]
    AudioClip[] playerFemaleSwordmanClips;

    [SerializeField]
    AudioClip[] playerMaleArcherClips;

    [SerializeField]
    AudioClip[] playerFemaleArcherClips;

    /// <summary>
    /// Music tracks are addressed by fixed index. Indices 0 to 13 are used, so at least 14 entries
    /// are needed.
    /// </summary>
    [SerializeField]
    AudioClip[] musicSoundClips;

    [SerializeField]
    AudioClip[] ambientSoundClips;

    /// <summary>
    /// Pool for one-shot effects; PlaySound(clip) picks the first source that is not playing.
    /// </summary>
    [SerializeField]
    AudioSource[] sources = new AudioSource[3];

    [SerializeField]
    AudioSource musicSound;

    [SerializeField]
    AudioSource ambientSound;

    /// <summary>
    /// Scene ambient sources registered by SetIngameAmbientSounds. The field stays null until a
    /// scene Play method runs, which is why Pause and Resume check it.
    /// </summary>
    AudioSource[] ingameAmbientSounds;

    [SerializeField]
    AudioSource footstepSound;

    /// <summary>
    /// The first instance claims the static slot, and any later instance destroys its own
    /// GameObject.
    /// </summary>
    void Awake() {
        if (null != audio) {
            Destroy(gameObject);
        }
        else {
            audio = this;
        }
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Plays the clip on the first idle pool source and returns. If every source is busy, the clip
    /// is dropped.
    /// </summary>
    void PlaySound(AudioClip clip) {
        for(int i = 0; i < sources.Length; ++i) {
            if(!sources[i].isPlaying) {
                sources[i].PlayOneShot(clip);
                return;
            }
        }
    }

    /// <summary>
    /// The clip is swapped and restarted only when it differs, so repeated calls for the current
    /// track keep it running without a restart. Loop is forced on either way.
    /// </summary>
    void PlayMusicSound(AudioClip clip) {
        musicSound.loop = true;
        if (musicSound.clip != clip) {
            musicSound.clip = clip;
            musicSound.Play();
        }
    }

    /// <summary>
    /// Two-part track: the intro plays once, then the body loops, driven by IePlayMusicSound.
    /// </summary>
    void PlayMusicSound(AudioClip introClip, AudioClip loopClip) {
        StartCoroutine(IePlayMusicSound(introClip, loopClip));
    }

    /// <summary>
    /// Unlike PlayMusicSound, this enables the ambience source and restarts it from the start on
    /// every call, at the stored music volume.
    /// </summary>
    void PlayAmbientSound(AudioClip clip) {
        ambientSound.enabled = true;
        ambientSound.volume = bgmVolume;
        ambientSound.clip = clip;
        ambientSound.Play();
    }

    /// <summary>
    /// For continuous sounds such as footsteps: isPlay true starts the source if it is idle, and
    /// isPlay false stops it. The clip is assigned only when the source has none, so a clip already
    /// on the source is kept.
    /// </summary>
    void PlaySound(AudioClip clip, AudioSource source, bool isPlay) {
        if(isPlay && !source.isPlaying){
            if(source.clip == null){
                source.clip = clip;
            }
            source.Play();
        }
        else if(!isPlay) {
            source.Stop();
        }
    }

    /// <summary>
    /// Plays a one-shot on the caller's own source and skips it while that source is busy, so rapid
    /// calls do not stack.
    /// </summary>
    void PlaySound(AudioClip clip, AudioSource source) {
        if(!source.isPlaying){
            source.PlayOneShot(clip);
        }
    }

    /// <summary>
    /// Applies the volume to music and ambience, stores it and saves it, and clears IsFade on the
    /// music source's SoundAnimScript. The main menu manager is used first when both managers
    /// exist, and nothing is saved when neither does.
    /// </summary>
    public void SetBGMVolume(float musicVolume) {
        ambientSound.volume = musicVolume;
        musicSound.volume = musicVolume;
        bgmVolume = musicVolume;
        musicSound.GetComponent<SoundAnimScript>().IsFade = false;
        if (null != MainMenuManager.manager) {
            MainMenuManager.manager.SaveBGMVolume(musicVolume);
        }
        else if(null != InGameManager.manager){
            InGameManager.manager.SaveBGMVolume(musicVolume);
        }
    }

    /// <summary>
    /// With isChangeBGMVolume false, the new volume is heard but bgmVolume and the saved value stay
    /// as they were. The next scene Play call then restores the stored level.
    /// </summary>
    public void SetBGMVolume(float musicVolume, bool isChangeBGMVolume) {
        ambientSound.volume = musicVolume;
        musicSound.volume = musicVolume;
        musicSound.GetComponent<SoundAnimScript>().IsFade = false;
        if (isChangeBGMVolume)
        {
            bgmVolume = musicVolume;
            if (null != MainMenuManager.manager)
            {
                MainMenuManager.manager.SaveBGMVolume(musicVolume);
            }
            else if (null != InGameManager.manager)
            {
                InGameManager.manager.SaveBGMVolume(musicVolume);
            }
        }
    }

    /// <summary>
    /// Only the pool and the stored value change. Sources set earlier through SetOtherAudioSource
    /// keep their old volume until they are set again.
    /// </summary>
    public void SetSFXVolume(float soundVolume) {
        for (int i = 0; i < sources.Length; ++i) {
            sources[i].volume = soundVolume;
        }
        sfxVolume = soundVolume;
        if (null != MainMenuManager.manager)
        {
            MainMenuManager.manager.SaveSFXVolume(sfxVolume);
        }
        else if (null != InGameManager.manager)
        {
            InGameManager.manager.SaveSFXVolume(sfxVolume);
        }
    }

    /// <summary>
    /// Fade requests go to the source's SoundAnimScript and are skipped when the source is disabled
    /// or its GameObject is inactive.
    /// </summary>
    public void FadeOutMusicSound() {
        if(musicSound.isActiveAndEnabled) {
            musicSound.GetComponent<SoundAnimScript>().SetFadeOutAnimatorCtrl();
        }
    }

    public void FadeInMusicSound() {
        if(musicSound.isActiveAndEnabled) {
            musicSound.GetComponent<SoundAnimScript>().SetFadeInAnimatorCtrl();
        }
    }

    public void FadeOutAmbientSound() {
        if (ambientSound.isActiveAndEnabled) {
            ambientSound.GetComponent<SoundAnimScript>().SetFadeOutAnimatorCtrl();
        }
    }

    public void FadeInAmbientSound() {
        if (ambientSound.isActiveAndEnabled) {
            ambientSound.GetComponent<SoundAnimScript>().SetFadeInAnimatorCtrl();
        }
    }

    /// <summary>
    /// Pauses music and ambience, then the character footstep and player sources from InGameManager
    /// if it exists, otherwise from MainBuildingManager, and then the registered scene ambience.
    /// </summary>
    public void PauseAudio() {
        musicSound.Pause();
        ambientSound.Pause();

        if (null != InGameManager.manager) {
            if (InGameManager.manager.NPC.Length > 0)
            {
                for (int i = 0; i < InGameManager.manager.NPC.Length; ++i)
                {
                    InGameManager.manager.NPC[i].AudioSrcFootstep.Pause();
                }
            }

            if (InGameManager.manager.StoryNPC.Length > 0)
            {
                for (int i = 0; i < InGameManager.manager.StoryNPC.Length; ++i)
                {
                    InGameManager.manager.StoryNPC[i].AudioSrcFootstep.Pause();
                }
            }

            if (InGameManager.manager.Player.CharacterAudioSource.Length > 0)
            {
                for (int i = 0; i < InGameManager.manager.Player.CharacterAudioSource.Length; ++i)
                {
                    InGameManager.manager.Player.CharacterAudioSource[i].Pause();
                }
            }
        }
        else if(null != MainBuildingManager.manager){
            if (MainBuildingManager.manager.NPC.Length > 0)
            {
                for (int i = 0; i < MainBuildingManager.manager.NPC.Length; ++i)
                {
                    MainBuildingManager.manager.NPC[i].AudioSrcFootstep.Pause();
                }
            }

            if (MainBuildingManager.manager.StoryNPC.Length > 0)
            {
                for (int i = 0; i < MainBuildingManager.manager.StoryNPC.Length; ++i)
                {
                    MainBuildingManager.manager.StoryNPC[i].AudioSrcFootstep.Pause();
                }
            }

            if (MainBuildingManager.manager.Player.CharacterAudioSource.Length > 0)
            {
                for (int i = 0; i < MainBuildingManager.manager.Player.CharacterAudioSource.Length; ++i)
                {
                    MainBuildingManager.manager.Player.CharacterAudioSource[i].Pause();
                }
            }
        }

        if (null != ingameAmbientSounds){
            for (int i = 0; i < ingameAmbientSounds.Length; ++i)
            {
                ingameAmbientSounds[i].Pause();
            }
        }
    }

    /// <summary>
    /// Undoes PauseAudio over the same sources, chosen with the same manager precedence.
    /// </summary>
    public void ResumeAudio() {
        musicSound.UnPause();
        ambientSound.UnPause();

        if (null != InGameManager.manager)
        {
            if (InGameManager.manager.NPC.Length > 0)
            {
                for (int i = 0; i < InGameManager.manager.NPC.Length; ++i)
                {
                    InGameManager.manager.NPC[i].AudioSrcFootstep.UnPause();
                }
            }

            if (InGameManager.manager.StoryNPC.Length > 0)
            {
                for (int i = 0; i < InGameManager.manager.StoryNPC.Length; ++i)
                {
                    InGameManager.manager.StoryNPC[i].AudioSrcFootstep.UnPause();
                }
            }

            if (InGameManager.manager.Player.CharacterAudioSource.Length > 0)
            {
                for (int i = 0; i < InGameManager.manager.Player.CharacterAudioSource.Length; ++i)
                {
                    InGameManager.manager.Player.CharacterAudioSource[i].UnPause();
                }
            }
        }
        else if (null != MainBuildingManager.manager)
        {
            if (MainBuildingManager.manager.NPC.Length > 0)
            {
                for (int i = 0; i < MainBuildingManager.manager.NPC.Length; ++i)
                {
                    MainBuildingManager.manager.NPC[i].AudioSrcFootstep.UnPause();
                }
            }

            if (MainBuildingManager.manager.StoryNPC.Length > 0)
            {
                for (int i = 0; i < MainBuildingManager.manager.StoryNPC.Length; ++i)
                {
                    MainBuildingManager.manager.StoryNPC[i].AudioSrcFootstep.UnPause();
                }
            }

            if (MainBuildingManager.manager.Player.CharacterAudioSource.Length > 0)
            {
                for (int i = 0; i < MainBuildingManager.manager.Player.CharacterAudioSource.Length; ++i)
                {
                    MainBuildingManager.manager.Player.CharacterAudioSource[i].UnPause();
                }
            }
        }

        if (null != ingameAmbientSounds){
            for (int i = 0; i < ingameAmbientSounds.Length; ++i)
            {
                ingameAmbientSounds[i].UnPause();
            }
        }
    }

    /// <summary>
    /// Lets other scripts bring their own sources to the stored effect volume.
    /// </summary>
    public void SetOtherAudioSource(AudioSource[] sources) {
        for(int i=0; i<sources.Length;++i){
            sources[i].volume = sfxVolume;
        }
    }

    /// <summary>
    /// Same, but with a volume from the caller instead of sfxVolume; sfxVolume itself is left
    /// unchanged.
    /// </summary>
    public void SetOtherAudioSource(AudioSource[] sources, float _volume) {
        for (int i = 0; i < sources.Length; ++i) {
            sources[i].volume = _volume;
        }
    }

    public void FadeOutOtherAudioSource(AudioSource[] source) {
        for (int i = 0; i < source.Length; ++i) {
            if (source[i].isActiveAndEnabled) {
                source[i].GetComponent<SoundAnimScript>().SetFadeOutAnimatorCtrl();
            }
        }
    }

    /// <summary>
    /// Unlike the fade-out loop, this makes no active check before each fade-in request.
    /// </summary>
    public void FadeInOtherAudioSource(AudioSource[] source) {
        for (int i = 0; i < source.Length; ++i) {
            source[i].GetComponent<SoundAnimScript>().SetFadeInAnimatorCtrl();
        }
    }

    /// <summary>
    /// Volumes are set from bgmVolume before playing, so a level changed in another scene is
    /// applied here.
    /// </summary>
    public void PlayMainMenu() {
        musicSound.volume = bgmVolume;

        PlayMusicSound(musicSoundClips[0]);
        
        // panStereo 0.2 shifts the ambience slightly to the right, and pitch 0.5 plays it at half
        // speed, an octave lower.
        ambientSound.panStereo = 0.2f;
        ambientSound.pitch = 0.5f;
        ambientSound.volume = bgmVolume;

        PlayAmbientSound(ambientSoundClips[0]);
    }

    public void PlayCreateCharacter() {
        musicSound.enabled = true;
        musicSound.volume = bgmVolume;
        // spatialBlend 0 makes the music fully 2D, undoing the 0.4 that PlayInGame sets.
        musicSound.spatialBlend = 0;

        PlayMusicSound(musicSoundClips[1]);
    }

    /// <summary>
    /// Registers the scene ambience first, so it gets bgmVolume and joins pause and resume. Then it
    /// starts track 2 with spatialBlend 0.4, which is partly 3D.
    /// </summary>
    public void PlayInGame(AudioSource[] sources) {
        SetIngameAmbientSounds(sources);

        musicSound.volume = bgmVolume;
        musicSound.spatialBlend = 0.4f;
        PlayMusicSound(musicSoundClips[2]);
    }

    public void PlayMainBuilding1(AudioSource[] sources) {
        SetIngameAmbientSounds(sources);

        musicSound.volume = bgmVolume;
        PlayMusicSound(musicSoundClips[5]);
    }

    public void PlayAbrahamHouseMainBuilding1(AudioSource[] sources) {
        SetIngameAmbientSounds(sources);

        musicSound.volume = bgmVolume;
        PlayMusicSound(musicSoundClips[10]);
    }

    public void PlayInnMainBuilding1(AudioSource[] sources) {
        SetIngameAmbientSounds(sources);

        musicSound.volume = bgmVolume;
        PlayMusicSound(musicSoundClips[11]);
    }

    /// <summary>
    /// Two-clip form: index 12 plays once, then index 13 loops.
    /// </summary>
    public void PlayNadyaRosheMainBuilding1(AudioSource[] sources) {
        SetIngameAmbientSounds(sources);

        musicSound.volume = bgmVolume;
        PlayMusicSound(musicSoundClips[12], musicSoundClips[13]);
    }

    public void PlayMainBuilding2(AudioSource[] sources) {
        SetIngameAmbientSounds(sources);

        musicSound.volume = bgmVolume;
        PlayMusicSound(musicSoundClips[6]);
    }

    public void PlayShopMainBuilding(AudioSource[] sources){
        SetIngameAmbientSounds(sources);

        musicSound.volume = bgmVolume;
        PlayMusicSound(musicSoundClips[7]);
    }

    /// <summary>
    /// Keeps the array reference itself and replaces any earlier scene's list. A null array is
    /// accepted, and null entries are skipped when volumes are set.
    /// </summary>
    void SetIngameAmbientSounds(AudioSource[] _sources){
        ingameAmbientSounds = _sources;
        if(null != ingameAmbientSounds){
            for(int i = 0; i < ingameAmbientSounds.Length; ++i){
                if(null != ingameAmbientSounds[i]){
                    ingameAmbientSounds[i].volume = bgmVolume;
                }
            }
        }
    }

    public void PlayGameOver() {
        musicSound.volume = bgmVolume;
        PlayMusicSound(musicSoundClips[8]);
    }

    /// <summary>
    /// Effect shortcuts: each one plays a single fixed soundClips index through the pool.
    /// </summary>
    public void PlayBtnSound() {
        PlaySound(soundClips[0]);
    }

    public void PlayTypeSound() {
        PlaySound(soundClips[1]);
    }

    public void PlayEraseSound() {
        PlaySound(soundClips[2]);
    }

    public void PlaySwordSound() {
        PlaySound(soundClips[3]);
    }

    public void PlayArrowSound() {
        PlaySound(soundClips[4]);
    }

    public void PlaySwordmanMaleSound(){
        PlaySound(soundClips[5]);
    }

    public void PlaySwordmanFemaleSound(){
        PlaySound(soundClips[6]);
    }

    public void PlayArcherMaleSound(){
        PlaySound(soundClips[7]);
    }

    public void PlayArcherFemaleSound(){
        PlaySound(soundClips[8]);
    }

    public void PlayPingSound() {
        PlaySound(soundClips[9]);
    }

    public void PlayBuildSound() {
        PlaySound(soundClips[10]);
    }

    public void PlayDrinkSound() {
        PlaySound(soundClips[11]);
    }

    /// <summary>
    /// The footstep loop runs on the player's first character source rather than the pool. That
    /// source comes from InGameManager if it exists, otherwise from MainBuildingManager.
    /// </summary>
    public void PlayFootstepSound(bool isPlay) {
        if (null != InGameManager.manager) {
            PlaySound(soundClips[12], InGameManager.manager.Player.CharacterAudioSource[0], isPlay);
        }else if(null != MainBuildingManager.manager){
            PlaySound(soundClips[12], MainBuildingManager.manager.Player.CharacterAudioSource[0], isPlay);
        }
    }

    public void PlayArrow() {
        PlaySound(soundClips[13]);
    }

    /// <summary>
    /// This overload plays the arrow clip on the caller's source instead of the pool.
    /// </summary>
    public void PlayArrow(AudioSource source) {
        PlaySound(soundClips[13], source);
    }

    public void PlayArrowRain() {
        PlaySound(soundClips[14]);
    }

    public void PlayCrumbling() {
        PlaySound(soundClips[15]);
    }

    public void PlayGate() {
        PlaySound(soundClips[16]);
    }

    public void PlayBell() {
        PlaySound(soundClips[17]);
    }

    public void PlayStab()
    {
        PlaySound(soundClips[18]);
    }

    public void PlaySlash()
    {
        PlaySound(soundClips[19]);
    }

    public void PlayDead()
    {
        PlaySound(soundClips[20]);
    }

    public void PlayStun()
    {
        PlaySound(soundClips[21]);
    }

    public void PlayDoor()
    {
        PlaySound(soundClips[22]);
    }

    public void PlayStair()
    {
        PlaySound(soundClips[23]);
    }

    /// <summary>
    /// BGM switches leave musicSound.volume untouched and do not restart a track that is already
    /// current. PlayPeaceBGM uses the same clip as PlayInGame, so it keeps that track running.
    /// </summary>
    public void PlayBattleBGM() {
        PlayMusicSound(musicSoundClips[3]);
    }

    public void PlayVictoryBGM() {
        PlayMusicSound(musicSoundClips[4]);
    }

    public void PlayPeaceBGM() {
        PlayMusicSound(musicSoundClips[2]);
    }

    public void PlayPrologueBGM() {
        PlayMusicSound(musicSoundClips[9]);
    }

    public void PlayMainBuilding1BGM() {
        PlayMusicSound(musicSoundClips[5]);
    }

    /// <summary>
    /// Enemy clip arrays are read at index 0 for death and index 1 for entering. bossType1Clips is
    /// read at 0 and 2, so it needs three entries.
    /// </summary>
    public void PlayEnemyMeleeType1Die() {
        PlaySound(enemyMeleeType1Clips[0]);
    }

    public void PlayEnemyMeleeType1EnterMainBuilding() {
        PlaySound(enemyMeleeType1Clips[1]);
    }

    public void PlayEnemyMeleeType2Die() {
        PlaySound(enemyMeleeType2Clips[0]);
    }

    public void PlayEnemyMeleeType2EnterMainBuilding() {
        PlaySound(enemyMeleeType2Clips[1]);
    }

    public void PlayEnemyRangeType1Die() {
        PlaySound(enemyRangeType1Clips[0]);
    }

    public void PlayEnemyRangeType1EnterMainBuilding() {
        PlaySound(enemyRangeType1Clips[1]);
    }

    public void PlayBossType1Die() {
        PlaySound(bossType1Clips[0]);
    }

    public void PlayBossType1EnterMainBuilding() {
        PlaySound(bossType1Clips[2]);
    }

    public void PlayMaleSwordmanAttack(){
        // With int arguments, Random.Range excludes the maximum, so (0, 3) yields 0, 1 or 2 with
        // equal chance, picking one of three attack clips. The hit methods use (0, 2) to pick
        // between two clips.
        int randomNum = Random.Range(0, 3);
        switch(randomNum){
            case 0:
                PlaySound(playerMaleSwordmanClips[0]);
                break;
            case 1:
                PlaySound(playerMaleSwordmanClips[1]);
                break;
            case 2:
                PlaySound(playerMaleSwordmanClips[2]);
                break;
        }
    }

    public void PlayMaleSwordmanHitted()
    {
        int randomNum = Random.Range(0, 2);
        switch (randomNum)
        {
            case 0:
                PlaySound(playerMaleSwordmanClips[3]);
                break;
            case 1:
                PlaySound(playerMaleSwordmanClips[4]);
                break;
        }
    }

    public void PlayMaleSwordmanSkill() {
        PlaySound(playerMaleSwordmanClips[5]);
    }


    public void PlayFemaleSwordmanAttack()
    {
        int randomNum = Random.Range(0, 3);
        switch (randomNum)
        {
            case 0:
                PlaySound(playerFemaleSwordmanClips[0]);
                break;
            case 1:
                PlaySound(playerFemaleSwordmanClips[1]);
                break;
            case 2:
                PlaySound(playerFemaleSwordmanClips[2]);
                break;
        }
    }

    public void PlayFemaleSwordmanHitted() {
        int randomNum = Random.Range(0, 2);
        switch (randomNum) {
            case 0:
                PlaySound(playerFemaleSwordmanClips[3]);
                break;
            case 1:
                PlaySound(playerFemaleSwordmanClips[4]);
                break;
        }
    }

    public void PlayFemaleSwordmanSkill() {
        PlaySound(playerFemaleSwordmanClips[5]);
    }



    public void PlayMaleArcherAttack(){
        int randomNum = Random.Range(0, 3);
        switch(randomNum){
            case 0:
                PlaySound(playerMaleArcherClips[0]);
                break;
            case 1:
                PlaySound(playerMaleArcherClips[1]);
                break;
            case 2:
                PlaySound(playerMaleArcherClips[2]);
                break;
        }
    }

    public void PlayMaleArcherHitted()
    {
        int randomNum = Random.Range(0, 2);
        switch (randomNum)
        {
            case 0:
                PlaySound(playerMaleArcherClips[3]);
                break;
            case 1:
                PlaySound(playerMaleArcherClips[4]);
                break;
        }
    }

    public void PlayMaleArcherSkill() {
        PlaySound(playerMaleArcherClips[5]);
    }


    public void PlayFemaleArcherAttack()
    {
        int randomNum = Random.Range(0, 3);
        switch (randomNum)
        {
            case 0:
                PlaySound(playerFemaleArcherClips[0]);
                break;
            case 1:
                PlaySound(playerFemaleArcherClips[1]);
                break;
            case 2:
                PlaySound(playerFemaleArcherClips[2]);
                break;
        }
    }

    public void PlayFemaleArcherHitted() {
        int randomNum = Random.Range(0, 2);
        switch (randomNum) {
            case 0:
                PlaySound(playerFemaleArcherClips[3]);
                break;
            case 1:
                PlaySound(playerFemaleArcherClips[4]);
                break;
        }
    }

    public void PlayFemaleArcherSkill() {
        PlaySound(playerFemaleArcherClips[5]);
    }

    /// <summary>
    /// Plays the intro once and gives playback 0.1 s to start before isPlaying is polled. It then
    /// checks every fixed step until the intro ends and switches to looping the second clip.
    /// Because the clip is now loopClip, a later PlayMusicSound(loopClip) will not restart it.
    /// </summary>
    IEnumerator IePlayMusicSound(AudioClip introClip, AudioClip loopClip) {
        musicSound.loop = false;
        musicSound.clip = introClip;
        musicSound.Play();

        yield return new WaitForSeconds(0.1f);

        while (musicSound.isPlaying) {
            yield return new WaitForFixedUpdate();
        }

        musicSound.loop = true;
        musicSound.clip = loopClip;
        musicSound.Play();
    }
}
