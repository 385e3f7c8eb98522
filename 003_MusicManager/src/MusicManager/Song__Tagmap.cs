/*
 * Maps song rows and the rows linking songs to tags onto objects for LINQ to SQL. Each mapped
 * property raises PropertyChanging before and PropertyChanged after a real change, which is how
 * the data context tracks edits. Relations are kept on both sides: setting a reference property
 * fixes the foreign key field and updates the other side's collection, and the Song's TagMaps
 * collection calls back into each TagMaps' Song setter when items are added or removed. Foreign
 * key ID properties cannot be changed once their reference is loaded or assigned.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Collections.Generic;
using System.ComponentModel;

namespace MusicManager
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Songs")]
	public class Song : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared argument object with an empty property name serves every PropertyChanging
		/// event, so no allocation happens per change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;

		private string _Title;

		private System.Nullable<int> _AlbumID;
		
		private System.Nullable<int> _InterpretID;

		private System.Nullable<int> _RiddimID;
		
		private int _BPM;
		
		private System.Nullable<int> _GenreID;
		
		private string _Path;
		
		/// <summary>
		/// Holds the TagMaps rows whose SongID equals this song's ID; the reference fields below
		/// load or hold the related Album, Genre, Interpret and Riddim.
		/// </summary>
		private EntitySet<TagMaps> _TagMaps;

		private EntityRef<Album> _Album;
		
		private EntityRef<Genre> _Genre;
		
		private EntityRef<Interpret> _Interpret;

		private EntityRef<Riddim> _Riddim;

		public Song()
		{
			// The attach and detach callbacks run whenever a TagMaps is added to or removed from
			// this collection, keeping each TagMaps' Song reference in step with membership.
			this._TagMaps = new EntitySet<TagMaps>(new Action<TagMaps>(this.attach_TagMaps), new Action<TagMaps>(this.detach_TagMaps));
			this._Album = default(EntityRef<Album>);
			this._Genre = default(EntityRef<Genre>);
			this._Interpret = default(EntityRef<Interpret>);
			this._Riddim = default(EntityRef<Riddim>);
		}
		
		/// <summary>
		/// The database generates the ID; AutoSync copies the new value back into this object after
		/// an insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int ID
		{
			get
			{
				return this._ID;
			}
			set
			{
				if ((this._ID != value))
				{
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Title", DbType="NVarChar(250) NOT NULL", CanBeNull=false)]
		public string Title
		{
			get
			{
				return this._Title;
			}
			set
			{
				if ((this._Title != value))
				{
					this.SendPropertyChanging();
					this._Title = value;
					this.SendPropertyChanged("Title");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AlbumID", DbType="Int")]
		public System.Nullable<int> AlbumID
		{
			get
			{
				return this._AlbumID;
			}
			set
			{
				if ((this._AlbumID != value))
				{
					// Once the Album reference is loaded or assigned, the ID can only change by
					// setting Album, which keeps the ID and the object from disagreeing; changing
					// the ID here then throws.
					if (this._Album.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._AlbumID = value;
					this.SendPropertyChanged("AlbumID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InterpretID", DbType="Int")]
		public System.Nullable<int> InterpretID
		{
			get
			{
				return this._InterpretID;
			}
			set
			{
				if ((this._InterpretID != value))
				{
					if (this._Interpret.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._InterpretID = value;
					this.SendPropertyChanged("InterpretID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RiddimID", DbType="Int")]
		public System.Nullable<int> RiddimID
		{
			get
			{
				return this._RiddimID;
			}
			set
			{
				if ((this._RiddimID != value))
				{
					if (this._Riddim.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._RiddimID = value;
					this.SendPropertyChanged("RiddimID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BPM", DbType="Int NOT NULL")]
		public int BPM
		{
			get
			{
				return this._BPM;
			}
			set
			{
				if ((this._BPM != value))
				{
					this.SendPropertyChanging();
					this._BPM = value;
					this.SendPropertyChanged("BPM");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GenreID", DbType="Int")]
		public System.Nullable<int> GenreID
		{
			get
			{
				return this._GenreID;
			}
			set
			{
				if ((this._GenreID != value))
				{
					if (this._Genre.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._GenreID = value;
					this.SendPropertyChanged("GenreID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Path", DbType="NVarChar(MAX)")]
		public string Path
		{
			get
			{
				return this._Path;
			}
			set
			{
				if ((this._Path != value))
				{
					this.SendPropertyChanging();
					this._Path = value;
					this.SendPropertyChanged("Path");
				}
			}
		}
		
		/// <summary>
		/// Assigning a collection replaces the contents of the existing EntitySet instead of the
		/// field, so the attach and detach callbacks still fire for each item.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Song_TagMaps", Storage="_TagMaps", ThisKey="ID", OtherKey="SongID")]
		public EntitySet<TagMaps> TagMaps
		{
			get
			{
				return this._TagMaps;
			}
			set
			{
				this._TagMaps.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Album_Song", Storage="_Album", ThisKey="AlbumID", OtherKey="ID", IsForeignKey=true)]
		public Album Album
		{
			get
			{
				return this._Album.Entity;
			}
			set
			{
				Album previousValue = this._Album.Entity;
				// The second test lets the first assignment go through even when the value
				// matches, so an unloaded reference becomes assigned.
				if (((previousValue != value) 
							|| (this._Album.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before removing this song from the old album's
						// list, so any call back into this setter during that removal sees no
						// previous value and does nothing.
						this._Album.Entity = null;
						previousValue.Songs.Remove(this);
					}
					this._Album.Entity = value;
					if ((value != null))
					{
						value.Songs.Add(this);
						// Writes the field directly, past the AlbumID setter, which would throw
						// now that the reference is assigned; a null album leaves AlbumID null.
						this._AlbumID = value.ID;
					}
					else
					{
						this._AlbumID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Album");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Genre_Song", Storage="_Genre", ThisKey="GenreID", OtherKey="ID", IsForeignKey=true)]
		public Genre Genre
		{
			get
			{
				return this._Genre.Entity;
			}
			set
			{
				Genre previousValue = this._Genre.Entity;
				if (((previousValue != value) 
							|| (this._Genre.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Genre.Entity = null;
						previousValue.Songs.Remove(this);
					}
					this._Genre.Entity = value;
					if ((value != null))
					{
						value.Songs.Add(this);
						this._GenreID = value.ID;
					}
					else
					{
						this._GenreID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Genre");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Interpret_Song", Storage="_Interpret", ThisKey="InterpretID", OtherKey="ID", IsForeignKey=true)]
		public Interpret Interpret
		{
			get
			{
				return this._Interpret.Entity;
			}
			set
			{
				Interpret previousValue = this._Interpret.Entity;
				if (((previousValue != value) 
							|| (this._Interpret.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Interpret.Entity = null;
						previousValue.Songs.Remove(this);
					}
					this._Interpret.Entity = value;
					if ((value != null))
					{
						value.Songs.Add(this);
						this._InterpretID = value.ID;
					}
					else
					{
						this._InterpretID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Interpret");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Riddim_Song", Storage="_Riddim", ThisKey="RiddimID", OtherKey="ID", IsForeignKey=true)]
		public Riddim Riddim
		{
			get
			{
				return this._Riddim.Entity;
			}
			set
			{
				Riddim previousValue = this._Riddim.Entity;
				if (((previousValue != value) 
							|| (this._Riddim.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Riddim.Entity = null;
						previousValue.Songs.Remove(this);
					}
					this._Riddim.Entity = value;
					if ((value != null))
					{
						value.Songs.Add(this);
						this._RiddimID = value.ID;
					}
					else
					{
						this._RiddimID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Riddim");
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Each property change sends the same empty-name argument here, so listeners learn that
		/// something will change but not which property.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when a TagMaps joins this song's collection. Trace: TagMaps.Song = song adds itself
		/// to song.TagMaps, which calls this, which sets entity.Song = song again; the setter then
		/// finds the same value already assigned and returns.
		/// </summary>
		private void attach_TagMaps(TagMaps entity)
		{
			this.SendPropertyChanging();
			entity.Song = this;
		}
		
		/// <summary>
		/// Setting Song to null on a TagMaps marked DeleteOnNull makes LINQ to SQL delete that row
		/// on the next submit, so removing a TagMaps from the collection deletes it.
		/// </summary>
		private void detach_TagMaps(TagMaps entity)
		{
			this.SendPropertyChanging();
			entity.Song = null;
		}
	}
	
	/// <summary>
	/// A row linking one song to one tag; SongID and TagID together form its primary key.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.TagMaps")]
	public class TagMaps : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _SongID;
		
		private int _TagID;
		
		private EntityRef<Song> _Song;
		
		private EntityRef<Tag> _Tag;

		public TagMaps()
		{
			this._Song = default(EntityRef<Song>);
			this._Tag = default(EntityRef<Tag>);
		}
		
		/// <summary>
		/// Part of the composite key; it is set through the Song reference, which is why changing
		/// it directly throws once Song is loaded or assigned.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SongID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int SongID
		{
			get
			{
				return this._SongID;
			}
			set
			{
				if ((this._SongID != value))
				{
					if (this._Song.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._SongID = value;
					this.SendPropertyChanged("SongID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TagID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int TagID
		{
			get
			{
				return this._TagID;
			}
			set
			{
				if ((this._TagID != value))
				{
					if (this._Tag.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._TagID = value;
					this.SendPropertyChanged("TagID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Song_TagMaps", Storage="_Song", ThisKey="SongID", OtherKey="ID", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
		public Song Song
		{
			get
			{
				return this._Song.Entity;
			}
			set
			{
				Song previousValue = this._Song.Entity;
				if (((previousValue != value) 
							|| (this._Song.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Song.Entity = null;
						// Clearing the reference first matters here: removal calls the old song's
						// detach_TagMaps, which sets Song to null; that nested call sees null as
						// the previous value and an assigned reference, so it stops.
						previousValue.TagMaps.Remove(this);
					}
					this._Song.Entity = value;
					if ((value != null))
					{
						value.TagMaps.Add(this);
						this._SongID = value.ID;
					}
					else
					{
						// The key is not nullable, so an unlinked row gets SongID 0 instead of
						// null.
						this._SongID = default(int);
					}
					this.SendPropertyChanged("Song");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Tag_TagMaps", Storage="_Tag", ThisKey="TagID", OtherKey="ID", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
		public Tag Tag
		{
			get
			{
				return this._Tag.Entity;
			}
			set
			{
				Tag previousValue = this._Tag.Entity;
				if (((previousValue != value) 
							|| (this._Tag.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Tag.Entity = null;
						previousValue.TagMaps.Remove(this);
					}
					this._Tag.Entity = value;
					if ((value != null))
					{
						value.TagMaps.Add(this);
						// Copies the tag's ID at assignment time; a tag not yet inserted still has
						// its default ID here.
						this._TagID = value.ID;
					}
					else
					{
						this._TagID = default(int);
					}
					this.SendPropertyChanged("Tag");
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
