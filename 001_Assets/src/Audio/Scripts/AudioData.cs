/// <summary>
/// Plain, mutable settings record for one audio entry, covering its identity, playback options and
/// whether it counts as music or sound. Every property is a virtual auto-property with no
/// validation, so any volume value is kept as assigned and both classification flags may be true at
/// once. AudioDataManager fills one from an AudioTypeData.
/// </summary>
public class AudioData {
	
	public AudioData() {
	}
	
    #region Property

        #region ID

        public virtual string id {
            get;
            set;
        }

        #endregion

        #region Name
    
        public virtual string name {
            get;
            set;
        }

        #endregion

        #region Volume

        public virtual float volume {
            get;
            set;
        }

        #endregion

        #region Is Loop

        public virtual bool loop {
            get;
            set;
        }

        #endregion

        #region  Play On Awake

        public virtual bool playOnAwake {
            get;
            set;
        }

        #endregion

    #endregion
	
    #region IsMusic

        public virtual bool isMusic {
            get;
            set;
        }

    #endregion

    #region IsSound

        public virtual bool isSound {
            get;
            set;
        }

    #endregion
}
