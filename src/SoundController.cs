/*
 * Central sound player kept as a static singleton: the first instance to wake stores itself,
 * copies its three mixer groups into static fields, then builds one AudioSource per effect on its
 * own GameObject. Other code calls the Play methods through _instanceRef, and mixer snapshots
 * switch between pause, muted effects and a slow-motion filter mix. The coin effect keeps a timer
 * and counter so rapid pickups rise in pitch. The static helper reads the static groups, so they
 * must be set before any source is created.
 */
using UnityEngine;
using UnityEngine.Audio;
using DG.Tweening;

/*
 Esta clase debe ser la unica que maneja el sonido.
Esta clase debe ser Singleton.
 */

public class SoundController : MonoBehaviour {
	/// <summary>
	/// Static copies of the inspector groups let the static helper route sources without an
	/// instance; they stay null until the first Awake runs.
	/// </summary>
	public static AudioMixerGroup GrupoEFX;
	public static AudioMixerGroup GrupoBACKGROUND;
	public static AudioMixerGroup GrupoUI;
	public static SoundController _instanceRef;
	public enum TIPO_BUS
	{
		UI,
		EFX,
		BACKGROUND
	}
	[Header("Snapshots")]
	public AudioMixerSnapshot _snapshotEFXMuted;
	public AudioMixerSnapshot _snapshotBackMuted;
	public AudioMixerSnapshot _snapshotTodoA0Dbs;
	public AudioMixerSnapshot _snapshotTodoMutedMenossUI;
	public AudioMixerSnapshot _snapshotFilterON;
	public AudioMixerSnapshot _snapshotFilterOFF;
	[Header("Mesa de Mezcla")]
	public AudioMixer _audioMixer;
	public AudioMixerGroup _grupoBackground;
	public AudioMixerGroup _grupoEFX;
	public AudioMixerGroup _grupoUI;

	// Esta clase es la Kargada de reproducir efectos de sonido. Esto kiere ke ustedes no efectuen tal accion desde otras clases. Solo se hace desde aki.
	[Header("Clips")]
	public AudioClip _menu01;
	public AudioClip[] _gameplays;
	public AudioClip _coin_Tier_2_Clip;
	public AudioClip _coin_Clip;
	public AudioClip _UIbotonBasico_Clip;
	public AudioClip _UIbotonCerrarPanel_CLip;
	public AudioClip _inicioParte0_Clip;
	public AudioClip _inicioParte1_Clip;
	public AudioClip _noMagia_Clip;
	public AudioClip _audioPlayerMuerto_Clip;
	public AudioClip _audioDamagePlayer_Clip;
	public AudioClip _UIbotonSubirHabilidadHeroes_Clip;
	public AudioClip _UIbotonFusionRunas_Clip;


	AudioSource _musicaBack;
	AudioSource _audioSourceBotonMenu;
	AudioSource _coin_Tier_2_Source;
	AudioSource _coin_Source;
	AudioSource _UIbotonBasico;
	AudioSource _inicioParte0;
	AudioSource _inicioParte1;
	[HideInInspector]
	public AudioSource _noMagia;
	AudioSource _audioPlayerMuerto;
	AudioSource _audioDamagePlayer;
	AudioSource _UIbotonCerrarPanel;
	AudioSource _UIbotonSubirHabilidadHeroes;
	AudioSource _UIbotonFusionRunas;
	
	// Logica sonido.
	float _timeElapsedCoin = 0f;
	int _contadorCoin = 0;




	void Awake()
	{
		// A later instance fails this check, so its own AudioSource fields stay unassigned and
		// _instanceRef keeps pointing at the first one.
		if(_instanceRef == null)
		{
			_instanceRef = this;
			// Definire GrupoEFX = _grupoEFX;
			GrupoEFX = _grupoEFX;
			GrupoBACKGROUND = _grupoBackground;
			GrupoUI = _grupoUI;
			// Luego continuar creando los Audio source.
			// coin tier 2
			_coin_Tier_2_Source = CrearAudioSourceEFXDesdeCLip( gameObject , _coin_Tier_2_Clip , TIPO_BUS.EFX );
			_coin_Tier_2_Source.volume = 0.9f;
			// coin
			_coin_Source = CrearAudioSourceEFXDesdeCLip( gameObject , _coin_Clip , TIPO_BUS.EFX );
			_coin_Source.volume = 0.3f;
			// background
			_musicaBack = CrearAudioSourceEFXDesdeCLip( gameObject , _menu01 , TIPO_BUS.BACKGROUND );
			_musicaBack.volume = 1f;
			_musicaBack.playOnAwake = false;
			// UI BASICO
			_UIbotonBasico = CrearAudioSourceEFXDesdeCLip( gameObject , _UIbotonBasico_Clip , TIPO_BUS.UI );
			_UIbotonBasico.volume = 1f;
			_UIbotonBasico.spatialBlend = 0f;
			_UIbotonBasico.playOnAwake = false;
			// UI BOTON CERRAR PANEL
			_UIbotonCerrarPanel = CrearAudioSourceEFXDesdeCLip( gameObject , _UIbotonCerrarPanel_CLip , TIPO_BUS.UI );
			_UIbotonCerrarPanel.volume = 1f;
			_UIbotonCerrarPanel.spatialBlend = 0f;
			_UIbotonCerrarPanel.playOnAwake = false;
			// INICIO PARTE 0
			_inicioParte0 = CrearAudioSourceEFXDesdeCLip( gameObject , _inicioParte0_Clip  , TIPO_BUS.EFX );
			_inicioParte0.volume = 1f;
			_inicioParte0.spatialBlend = 0f;
			_inicioParte0.playOnAwake = false;
			// INICIO PARTE 1
			_inicioParte1 = CrearAudioSourceEFXDesdeCLip( gameObject , _inicioParte1_Clip  , TIPO_BUS.EFX );
			_inicioParte1.volume = 1f;
			_inicioParte1.spatialBlend = 0f;
			_inicioParte1.playOnAwake = false;
			// NO MAGIA
			_noMagia = CrearAudioSourceEFXDesdeCLip( gameObject , _noMagia_Clip , TIPO_BUS.UI );
			_noMagia.volume = 1f;
			_noMagia.spatialBlend = 0f;
			_noMagia.playOnAwake = false;
			// PLAYER MUERTO
			_audioPlayerMuerto = CrearAudioSourceEFXDesdeCLip( gameObject , _audioPlayerMuerto_Clip , TIPO_BUS.EFX );
			_audioPlayerMuerto.volume = 1f;
			_audioPlayerMuerto.spatialBlend = 0f;
			_audioPlayerMuerto.playOnAwake = false;
			// DAMAGE
			_audioDamagePlayer = CrearAudioSourceEFXDesdeCLip( gameObject , _audioDamagePlayer_Clip , TIPO_BUS.EFX );
			_audioDamagePlayer.volume = 1f;
			_audioDamagePlayer.spatialBlend = 0f;
			_audioDamagePlayer.playOnAwake = false;
			// SUBIR HABILIDAD HEROES
			_UIbotonSubirHabilidadHeroes = CrearAudioSourceEFXDesdeCLip( gameObject , _UIbotonSubirHabilidadHeroes_Clip , TIPO_BUS.UI );
			_UIbotonSubirHabilidadHeroes.volume = 1f;
			_UIbotonSubirHabilidadHeroes.spatialBlend = 0f;
			_UIbotonSubirHabilidadHeroes.playOnAwake = false;
			// FUSION RUNAS
			_UIbotonFusionRunas = CrearAudioSourceEFXDesdeCLip( gameObject , _UIbotonFusionRunas_Clip , TIPO_BUS.UI );
			_UIbotonFusionRunas.volume = 1f;
			_UIbotonFusionRunas.spatialBlend = 0f;
			_UIbotonFusionRunas.playOnAwake = false;
		}
	}

	// Modo camara lenta.
	public void SetCamaraLenta( bool esCamaraLenta )
	{
		if( esCamaraLenta )
		{
			// Filter transitions last 0.1 seconds, faster than the 0.2 seconds used for pause and
			// mute.
			_snapshotFilterON.TransitionTo( 0.1f );
		}
		else
		{
			_snapshotFilterOFF.TransitionTo( 0.1f );
		}
	}
	// Esta zona me permite detener la musica background.
	public void DetenerBackground()
	{
		if( _musicaBack.isPlaying )
		{
			// Only the volume fades to zero over half a second; the source is not stopped, so it
			// keeps playing silently until another clip is started.
			_musicaBack.DOFade( 0f , 0.5f );
		}
	}
	// Esta seccion incluye todo lo que esta relacionado con la musica background.
	public void PlayBackgroundMenu()
	{
		_musicaBack.clip = _menu01;
		_musicaBack.playOnAwake = false;
		_musicaBack.outputAudioMixerGroup = _grupoBackground;
		_musicaBack.loop = true;
		// Volume starts at zero and DOTween raises it to 0.3 over 2.5 seconds while the clip
		// plays.
		_musicaBack.volume = 0f;
		_musicaBack.DOFade( 0.3f , 2.5f );
		_musicaBack.Play();
	}

	public void PlayBackgroundGameplayAleatorio()
	{
		// Random.Range with int bounds excludes the maximum, so index covers every clip; the
		// tutorial scene always uses index 1, which needs at least two clips.
		int index = Random.Range( 0 , _gameplays.Length );
		if(SceneManagerCustom.GetNombreEscenaActualSTATIC() == "1_tutorial")
		{
			index = 1;
		}
		_musicaBack.clip = _gameplays[ index ];
		_musicaBack.loop = true;
		_musicaBack.volume = 0f;
		_musicaBack.DOFade( 0.3f , 2.5f );
		_musicaBack.Play();
	}
	// Sonido del UI: SUBIR HABILIDAD HEROES
	public void PlaySubirHabilidad()
	{
		_UIbotonSubirHabilidadHeroes.Play();
	}
	// Sonido del UI: BOTON FUSION RUNAS
	public void PlayFusionarRunas()
	{
		_UIbotonFusionRunas.Play();
	}
	// Player Muerto.
	public void PlayPlayerMuerto()
	{
		if(_audioPlayerMuerto.isPlaying)
		{
			// Stopping first restarts the clip from the beginning on repeated calls; the pitch is
			// set to 0.8 each time.
			_audioPlayerMuerto.Stop();
		}
		_audioPlayerMuerto.pitch = 0.8f;
		_audioPlayerMuerto.Play();
	}
	// no Magia
	public bool PlayNoMagia()
	{
		// The return value tells the caller whether the sound was already playing before this call
		// restarted it.
		bool isPlaying = _noMagia.isPlaying;
		if(_noMagia.isPlaying)
		{
			_noMagia.Stop();
		}
		_noMagia.Play();
		return isPlaying;
	}
	public void PlayInicioParte0()
	{
		_inicioParte0.pitch = 0.6f;
		_inicioParte0.Play();
	}
	public void PlayInicioParte1()
	{
		_inicioParte1.Play();
	}
	//--------------------------- Logica Coin ------------------------
	private void Update()
	{
		// Counts seconds since the last PlayCoin call, because PlayCoin resets it to zero on every
		// call.
		_timeElapsedCoin += Time.deltaTime;
	}
	// Esta seccion incluye solo eventos del efecto coin.
	public void PlayCoin()
	{
		float pitchCOIN = 1f;
		// Coins within one second of each other raise the pitch by 0.05 per counted coin, capped
		// at 30: the third quick coin gives 1.15, and from the thirtieth on it stays at 2.5. A gap
		// over one second resets the counter and plays at pitch 1.
		if( _timeElapsedCoin <= 1f )
		{
			_timeElapsedCoin = 0f;
			if( _contadorCoin < 30)
			{
				_contadorCoin ++;
			}

			pitchCOIN += 0.05f * _contadorCoin;
		}
		else
		{
			_timeElapsedCoin = 0f;
			_contadorCoin = 0;
		}

		_coin_Source.pitch = pitchCOIN;
		// PlayOneShot lets overlapping coin sounds play together on the one source.
		_coin_Source.PlayOneShot( _coin_Clip );
	}

	public void PlayCoinTier2()
	{
		_coin_Tier_2_Source.Play();
	}

	public void PlayDamagePlayer()
	{
		_audioDamagePlayer.Play();
	}
	// Seccion para reproducir el sonido en los botones de UI.
	public void PlayBotonUIBasico()
	{
		_UIbotonBasico.Play();
	}
	public void PlayBotonUICerrarPanel()
	{
		_UIbotonCerrarPanel.Play();
	}

	// Esta seccion asiste en el pausado del juego.
	public void ModoPausa( bool mutearEFX )
	{
		if( mutearEFX )
		{
			// Pause and effect mute both return to the same all-at-0-dB snapshot when turned off,
			// so leaving either one also clears the other's mix.
			_snapshotTodoMutedMenossUI.TransitionTo( 0.2f );
		}
		else
		{
			_snapshotTodoA0Dbs.TransitionTo( 0.2f );
		}
	}

	public void ModoEFXMuted( bool mutearEFX )
	{
		if( mutearEFX )
		{
			_snapshotEFXMuted.TransitionTo( 0.2f );
		}
		else
		{
			_snapshotTodoA0Dbs.TransitionTo( 0.2f );
		}
	}
	// get
	public AudioSource GetSourceMusicaBackground()
	{
		return _musicaBack;
	}
	// static helper custom.
	public static AudioSource CrearAudioSourceEFXDesdeCLip( GameObject objeto , AudioClip audioClip , TIPO_BUS tipoBus )
	{
		// Each call adds a new AudioSource component to the given object, so repeated calls on one
		// object stack sources.
		AudioSource audioSource = objeto.AddComponent<AudioSource>( );
		audioSource.playOnAwake = false;

		switch( tipoBus )
		{
		case TIPO_BUS.BACKGROUND:
			audioSource.outputAudioMixerGroup = GrupoBACKGROUND;
			break;

		case TIPO_BUS.EFX:
			audioSource.outputAudioMixerGroup = GrupoEFX;
			break;

		case TIPO_BUS.UI:
			audioSource.outputAudioMixerGroup = GrupoUI;
			break;

		// Any other bus value falls back to the effects group.
		default:
			audioSource.outputAudioMixerGroup = GrupoEFX;
			break;
		}

		audioSource.clip = audioClip;
		return audioSource;
	}
	
}
