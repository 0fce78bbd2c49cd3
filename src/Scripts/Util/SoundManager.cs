/*
 * Manages AudioSources under a root "Sounds" object in two groups: a global group built once in
 * Start from the GlobalSound resource folder, and a scene group rebuilt by ResetManager from the
 * folder named after the scene type. Each clip gets its own AudioSource keyed by its clip name, so
 * play and stop calls find sources by the string name of an enum value. Playback follows
 * ConfigData.SOUNDOn, and UpdateSoundState re-applies that flag after it changes. Scene calls do
 * nothing until ResetManager has created the scene group.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using System;

[AddComponentMenu("Project/Global/Managers/SoundManager")]
public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// {0} is replaced by a group folder name, for example "AudioClips/GameScene".
    /// </summary>
    const string SOUND_RES_PATH = "AudioClips/{0}";
    const string SOUND_PARENT_OBJNAME = "Sounds";
    const string GLOBAL_SOUND_OBJNAME = "GlobalSound";

    GameObject m_SoundParentObj;

    GameObject m_GlobalSound;
    /// <summary>
    /// Null until the first ResetManager call; the scene-level play and stop methods return early
    /// while it is null.
    /// </summary>
    GameObject m_SceneSound;

    Dictionary<string, AudioSource> m_GlobalSoundList;
    Dictionary<string, AudioSource> m_SceneSoundList;

    SceneType m_CurrSceneType;

    /// <summary>
    /// Holds the last source started in Loop mode; UpdateSoundState restarts only this one.
    /// </summary>
    AudioSource m_CurrLoopAudioSrc;

    void Start()
    {
        // ResetManager parents the scene group under this root, so Start must have run before it
        // is called.
        m_SoundParentObj = new GameObject( SOUND_PARENT_OBJNAME );
        m_GlobalSound    = null;
        m_SceneSound     = null;
        
        m_GlobalSoundList = new Dictionary<string, AudioSource>();
        m_SceneSoundList  = new Dictionary<string, AudioSource>();

        m_CurrSceneType     = SceneType.None;
        m_CurrLoopAudioSrc  = null;

        MakeGlobalSoundList( );
    }

    void Update()
    {
    }

    public void ResetManager( SceneType currSceneType )
    {
        // The old sources are destroyed and the dictionary is cleared first, so loading the same
        // scene type again does not add duplicate keys.
        DestroyCurrentSounds( );

        m_CurrSceneType = currSceneType;

        m_SceneSound = new GameObject( m_CurrSceneType.ToString() );
        m_SceneSound.transform.parent = m_SoundParentObj.transform;

        MakeCurrentSceneSoundList( );
    }

    public void PlaySound( PlayType type, object sceneSoundType )
    {
        if( m_SceneSound == null )
            return;

        // Converts the boxed value into the enum name of the current scene type, which matches a
        // clip name.
        string keyStr = GetSoundTypeString( sceneSoundType );

        AudioSource aSrc = null;
        m_SceneSoundList.TryGetValue( keyStr, out aSrc );
        if( aSrc == null )
            return;

        switch( type )
        {
        case PlayType.OneShot:
            {
                if(GLS.Inst.ConfigData.SOUNDOn)
                {
					// Three clips get fixed volumes. A volume set here stays on the source for
					// later plays; other clips keep whatever volume they already have.
					if(keyStr == "QuestCompleteAlarm")
					{
						aSrc.volume = 0.8f;
					}
					else if(keyStr == "TouchGoldAcquire")
					{
						aSrc.volume = 0.75f;
					}
					else if(keyStr == "TabDamageIng")
					{
						aSrc.volume = 0.7f;
					}

					aSrc.PlayOneShot( aSrc.clip );
                }
            }
            break;
        case PlayType.Loop:
            {
                // The loop flag and current-loop reference are set even when sound is off, so
                // PlayLoopSounds or UpdateSoundState can start the source later.
                aSrc.loop = true;
                m_CurrLoopAudioSrc = aSrc;

                if(GLS.Inst.ConfigData.SOUNDOn)
                {
					aSrc.volume = 0.8f;
                    aSrc.Play();
                }
            }
            break;
        }
    }

    public void PlayGlobalSound( PlayType type, GlobalSound globalSoundType )
    {
        if( m_GlobalSound == null )
            return;;

        AudioSource aSrc = null;
        m_GlobalSoundList.TryGetValue( globalSoundType.ToString( ), out aSrc );
        if( aSrc == null )
            return;

        switch( type )
        {
        case PlayType.OneShot:
            {
                if(GLS.Inst.ConfigData.SOUNDOn)
                {
                    aSrc.PlayOneShot( aSrc.clip );
                }
            }
            break;
        case PlayType.Loop:
            {
                aSrc.loop = true;
                m_CurrLoopAudioSrc = aSrc;

                if(GLS.Inst.ConfigData.SOUNDOn)
                {
                    aSrc.Play();
                }
            }
            break;
        }
    }

    /// <summary>
    /// Restarts every stopped looping source in both groups, so any source ever played in Loop mode
    /// resumes, not just m_CurrLoopAudioSrc.
    /// </summary>
    public void PlayLoopSounds()
    {
        if( GLS.Inst.ConfigData.SOUNDOn )
        {
            foreach( AudioSource aSrc in m_SceneSoundList.Values )
            {
                if( aSrc.loop == true && aSrc.isPlaying == false )
                {
                    aSrc.Play();
                }
            }

            foreach( AudioSource aSrc in m_GlobalSoundList.Values )
            {
                if( aSrc.loop == true && aSrc.isPlaying == false )
                {
                    aSrc.Play();
                }
            }
        }
    }

    /// <summary>
    /// Stopping does not clear the loop flag, so a later PlayLoopSounds starts a stopped loop
    /// again.
    /// </summary>
    public void StopSound( object sceneSoundType )
    {
        if( m_SceneSound == null )
            return;

        string keyStr = GetSoundTypeString( sceneSoundType );

        AudioSource aSrc = null;
        m_SceneSoundList.TryGetValue( keyStr, out aSrc );
        if( aSrc == null )
            return;

        if( aSrc.isPlaying == true )
        {
            aSrc.Stop( );
        }
    }

    public void StopGlobalSound( GlobalSound globalSoundType )
    {
        if( m_GlobalSound == null )
            return;

        AudioSource aSrc = null;
        m_GlobalSoundList.TryGetValue( globalSoundType.ToString( ), out aSrc );
        if( aSrc == null )
            return;

        if( aSrc.isPlaying == true )
        {
            aSrc.Stop( );
        }
    }

    public void StopLoopSounds()
    {
        foreach( AudioSource aSrc in m_SceneSoundList.Values )
        {
            if( aSrc.loop == true && aSrc.isPlaying == true )
            {
                aSrc.Stop( );
            }
        }

        foreach( AudioSource aSrc in m_GlobalSoundList.Values )
        {
            if( aSrc.loop == true && aSrc.isPlaying == true )
            {
                aSrc.Stop( );
            }
        }
    }

    /// <summary>
    /// One-shot sources are recognized by loop being false.
    /// </summary>
    public void StopOneShotSounds()
    {
        foreach( AudioSource aSrc in m_SceneSoundList.Values )
        {
            if( aSrc.loop == false && aSrc.isPlaying == true )
            {
                aSrc.Stop( );
            }
        }

        foreach( AudioSource aSrc in m_GlobalSoundList.Values )
        {
            if( aSrc.loop == false && aSrc.isPlaying == true )
            {
                aSrc.Stop( );
            }
        }
    }

    public void StopAllSounds( )
    {
        foreach( AudioSource aSrc in m_SceneSoundList.Values )
        {
            if( aSrc.isPlaying == true )
            {
                aSrc.Stop( );
            }
        }

        foreach( AudioSource aSrc in m_GlobalSoundList.Values )
        {
            if( aSrc.isPlaying == true )
            {
                aSrc.Stop( );
            }
        }
    }

    /// <summary>
    /// When sound is on, only m_CurrLoopAudioSrc is restarted. When it is off, all loops are
    /// stopped if a loop was ever started, and every playing one-shot is stopped.
    /// </summary>
    public void UpdateSoundState()
    {
        if( GLS.Inst.ConfigData.SOUNDOn )
        {
            if( m_CurrLoopAudioSrc != null && m_CurrLoopAudioSrc.isPlaying == false )
            {
                m_CurrLoopAudioSrc.Play( );
            }
        }
        else
        {
            if( m_CurrLoopAudioSrc != null )
            {
                StopLoopSounds( );
            }

            StopOneShotSounds( );
        }
    }

    void DestroyCurrentSounds()
    {
        if( m_SceneSound != null )
        {
            GameObject.Destroy( m_SceneSound );
            m_SceneSound = null;
        }

        
        m_SceneSoundList.Clear();

        
        // Frees clips that are no longer referenced once the scene sources are gone.
        Resources.UnloadUnusedAssets( );
    }

    void MakeGlobalSoundList()
    {
        m_GlobalSound = new GameObject( GLOBAL_SOUND_OBJNAME );
        m_GlobalSound.transform.parent = m_SoundParentObj.transform;

        UnityEngine.Object[] arrAudios = Resources.LoadAll( string.Format( SOUND_RES_PATH, GLOBAL_SOUND_OBJNAME ), typeof( AudioClip ) );
        int nAudioCount = arrAudios.Length;

        AudioSource audioSrc = null;

        for( int i = 0; i < nAudioCount; i++ )
        {
            audioSrc = m_GlobalSound.AddComponent<AudioSource>( );
            audioSrc.playOnAwake = false;
            audioSrc.clip = (AudioClip)arrAudios[ i ];

            // Keys are clip names; two clips with the same name in one folder make Dictionary.Add
            // throw.
            m_GlobalSoundList.Add( audioSrc.clip.name, audioSrc );
        }        
    }

    void MakeCurrentSceneSoundList()
    {
        UnityEngine.Object[] arrAudios = Resources.LoadAll( string.Format( SOUND_RES_PATH, m_CurrSceneType.ToString() ), typeof( AudioClip ) );
        int nAudioCount = arrAudios.Length;

        AudioSource audioSrc = null;

        for( int i = 0; i < nAudioCount; i++ )
        {
            audioSrc = m_SceneSound.AddComponent<AudioSource>( );
            audioSrc.playOnAwake = false;
            audioSrc.clip = (AudioClip)arrAudios[ i ];

            m_SceneSoundList.Add( audioSrc.clip.name, audioSrc );
        }
    }
    
    /// <summary>
    /// The argument must be a boxed int or an int-based enum value, otherwise the unboxing cast
    /// throws. Scene types not listed here, such as FriendScene, leave sRetType empty.
    /// </summary>
    string GetSoundTypeString( object sceneSoundType )
    {
        string sRetType = string.Empty;
        
        switch( m_CurrSceneType )
        {            
        case SceneType.StartScene:
            sRetType = ((StartSceneSound)(int)sceneSoundType).ToString( );
            break;
            
        case SceneType.LogoScene:
            sRetType = ((LogoSceneSound)(int)sceneSoundType).ToString( );
            break;
            
        case SceneType.GameScene:
            sRetType = ((GameSceneSound)(int)sceneSoundType).ToString( );
            break;
        }        

        return sRetType;
    }


    /// <summary>
    /// Loads WAV files from an Audio folder next to the build instead of from Resources, with fixed
    /// clip counts per scene: 1, 2 and 32.
    /// </summary>
    void MakeCurrentSceneSoundListDebug()
    {
        string path = System.Reflection.Assembly.GetAssembly( this.GetType() ).Location;
        path = path.Substring( 0, path.LastIndexOf( "\\" ) );
        path = path.Substring( 0, path.LastIndexOf( "\\" ) + 1 );

        path = path + "Audio\\";
        path = "file:\\\\" + path;

        path = path.Replace( '\\', '/' );

        if( m_CurrSceneType == SceneType.StartScene )
        {
            for( int i = 0; i < 1; i++ )
            {
                LoadAudioClip( path, ((StartSceneSound)i).ToString() );
            }
        }

        if( m_CurrSceneType == SceneType.FriendScene )
        {
            for( int i = 0; i < 2; i++ )
            {
                LoadAudioClip( path, ((FriendSceneSound)i).ToString() );
            }
        }

        if( m_CurrSceneType == SceneType.GameScene )
        {
            for( int i = 0; i < 32; i++ )
            {
                LoadAudioClip( path, ((GameSceneSound)i).ToString() );
            }
        }
    }

    void LoadAudioClip( string path, string name )
    {
        WWW wwwUrl = new WWW( path + name + ".wav" );
        // Blocks the calling thread, polling every 10 ms, until the file has loaded.
        while( !wwwUrl.isDone )
        {
            System.Threading.Thread.Sleep( 10 );
        }

        AudioClip clip = wwwUrl.GetAudioClip( false, false, AudioType.WAV );
        clip.name = name;

        {
            AudioSource audioSrc = null;
            audioSrc = m_SceneSound.AddComponent<AudioSource>( );
            audioSrc.playOnAwake = false;
            audioSrc.clip = clip;

            m_SceneSoundList.Add( audioSrc.clip.name, audioSrc );
        }
    }
}
