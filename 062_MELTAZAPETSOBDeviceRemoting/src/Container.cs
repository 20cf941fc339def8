/*
 * Owns a set of Channels and runs a device search by starting them, either all at once or in timed
 * stages picked by Filters, then stops every channel that is not accepted once enough channels are
 * accepted. Each added channel gets its acceptance event wired to StopAllNotAccepted, which ends
 * the search and records the accepted source names. Start first removes all current channels, so
 * it only starts channels added after that, for example by handlers of OnChannelContainerStarting.
 * Saved accepted names let a later Start go straight to those channels, and Serialize and
 * Deserialize keep them between runs.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using MELTAZA.PETS.OBDeviceRemoting;
using System.Collections;
using System.Timers;
using System.Threading;
using System.Drawing;
using System.ComponentModel;
using MELTAZA.Vienna.OBComLib.Common;
using System.Windows.Forms;

namespace MELTAZA.PETS.OBDeviceRemoting
{
	[
	System.Drawing.ToolboxBitmap(typeof(ResourceFinder), "OBDeviceRemoting.server.png")
	]
	public class ChannelContainer : System.ComponentModel.Component
	{
		/// <summary>
		/// Raised from Channels_ItemInserted for each channel added, after its acceptance handler
		/// is hooked.
		/// </summary>
		public event InitChannel OnInitChannel;
		public event OnChannelContainerStarted OnChannelContainerStarted;
		public event OnChannelContainerStarted OnChannelContainerStarting;
		public event OnChannelContainerStopped OnChannelContainerStopped;
		public event OnChannelContainerStopped OnChannelContainerStopping;

		//when auto mode is on, device removing will raise one of these events according the stage the searching is in.
		public event OnChannelContainerDeviceSearch OnBeginDeviceSearch;
		public event OnChannelContainerDeviceSearch OnDeviceSearchComplete;
		public event OnChannelContainerDeviceSearch OnDeviceSearchCompleting;
		[Browsable(false)]
		public VirtualDeviceCollection Devices
		{
			get
			{
				return devices;
			}
		}

		[Browsable(false)]
		public bool Started
		{
			get
			{
				return bStarted;
			}
		}
		[Browsable(false)]
		public int NumberOfDevicesToSearchFor
		{
			get
			{
				return iNumberOfDevicesToSeachFor;
			}
			set
			{
				iNumberOfDevicesToSeachFor = value;
			}
		}

		private ChannelCollection channels = new ChannelCollection();
		private int CurrentFilterIndex_ = 0;

		[Browsable(false)]
		public ChannelCollection Channels
		{
			get
			{
				return channels;
			}
		}

		private BusFilterItemCollection Filter_ = new BusFilterItemCollection();
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(true)]
		public BusFilterItemCollection Filters
		{
			get
			{
				if(Filter_ == null)
				{
					Filter_ = new BusFilterItemCollection();
				}
				return Filter_;
			}
			set
			{
				Filter_ = value;
			}
		}
		/// <summary>
		/// Filled by StopAllNotAccepted or Deserialize; when not empty, Start starts only channels
		/// whose source name is listed instead of running the filter stages.
		/// </summary>
		public ArrayList ListAcceptedNames
		{
			get 
			{
				return listAcceptedNames;
			}
		}
		ArrayList listAcceptedNames = new ArrayList();
		VirtualDeviceCollection devices = new VirtualDeviceCollection();
		/// <summary>
		/// Start overwrites this with devices.Count, so the default only holds until the first
		/// Start.
		/// </summary>
		int iNumberOfDevicesToSeachFor = 1;
		/// <summary>
		/// Stops StopAllNotAccepted from running again while one run is still in progress.
		/// </summary>
		bool bEnteredStopAllNotAccepted;
		bool bSearchComplete;
		bool bStarted;

		private System.Windows.Forms.Timer timerFilter;
		private System.ComponentModel.IContainer components;

		public bool CloseUnusedChannelsParallel
		{
			get
			{
				return CloseUnusedChannelsParallel_;
			}
			set
			{
				CloseUnusedChannelsParallel_ = value;
			}
		}
		/// <summary>
		/// When true, StopAllNotAccepted stops unaccepted channels without waiting for them to
		/// finish.
		/// </summary>
		private bool CloseUnusedChannelsParallel_ = true;
		
		public ChannelContainer()
		{
			InitializeComponent();
			this.Channels.ItemInserted += new Del_CC_ItemInsertion(Channels_ItemInserted);
			devices.ItemInserted += new VirtualDeviceCollection_DeviceInserted (devices_ItemInserted);
		}
		
		public ChannelContainer(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
			this.Channels.ItemInserted += new Del_CC_ItemInsertion(Channels_ItemInserted);
			devices.ItemInserted += new VirtualDeviceCollection_DeviceInserted (devices_ItemInserted);
		}

		/// <summary>
		/// Clearing the names makes Start run a full search instead of reusing the earlier result.
		/// </summary>
		public void Restart()
		{
			Stop();
			listAcceptedNames.Clear();
			Start();
		}

		public void CleanUp()
		{
			foreach(Channel channel in channels)
			{
				channel.Source.CleanUp();
				channel.CleanUp();
			}
			channels.Clear();
			GC.Collect();
		}
		public void Start()
		{
			// Repeated calls do nothing until Stop clears bStarted.
			if(bStarted) return;
			bSearchComplete  = false;
			bStarted = true;
			// CleanUp empties Channels, so the loops below only see channels added again, such as
			// by the starting event handlers.
			CleanUp();
			this.Channels.Clear();
			if(OnChannelContainerStarting != null)
			{
				OnChannelContainerStarting();
			}
			if(OnChannelContainerStarted != null)
			{
				OnChannelContainerStarted();
			}
			if(listAcceptedNames.Count == 0 && OnBeginDeviceSearch != null)
			{
				OnBeginDeviceSearch();
			}
			// With no devices this becomes 0, and then the first accepted channel completes the
			// search.
			this.NumberOfDevicesToSearchFor = devices.Count;
			if(listAcceptedNames.Count > 0)
			{
				bool bStarted_ = false;
                foreach (Channel channel in this.Channels)
				{
					foreach(string name in listAcceptedNames)
					{
						if(channel.Source.Name == name)
						{
							channel.Start();
							bStarted_ = true;
						}
					}
				}
				// If no saved name matches any channel, the search falls back to the filter stages
				// from the first one.
				if(!bStarted_)
				{
					StartFilterIndex(0);
					return;
				}
			}
			else
			{
				StartFilterIndex(0);
			}
		}

		/// <summary>
		/// With no filters, every channel is started 100 ms apart and no timer runs. Otherwise
		/// index must be a valid filter position: the channels whose source name that filter
		/// matches are started, and the timer is armed with its WaitTime to move on to the next
		/// stage.
		/// </summary>
		public void StartFilterIndex(int index)
		{
			if(Filter_.Count == 0)
			{
				foreach(Channel channel in Channels)
				{
					channel.Start();
					System.Threading.Thread.Sleep(100);
				}

			}
			else
			{
				CurrentFilterIndex_ = index;
				timerFilter.Enabled = false;
				timerFilter.Interval = Filter_[index].WaitTime;
				bool bMatched = false;
				foreach( Channel channel in Channels )
				{
					
					if( Filter_[index].Match(channel.Source.Name))
					{
						channel.Start();
						System.Threading.Thread.Sleep(100);
						bMatched = true;
					}
				}
				// A stage that matches nothing advances at once by calling back into this method,
				// so empty stages are skipped without waiting.
				if(!bMatched) startNextFilterEntry();
				timerFilter.Enabled = true;
			}
		}

		public void Stop()
		{
			// The timer is disabled before the bStarted check, so no pending filter stage can
			// start channels after Stop.
			timerFilter.Enabled = false;
			if(!bStarted) return;
			if(OnChannelContainerStopping != null)
			{
				OnChannelContainerStopping();
			}
			// Every channel is told to stop before any is waited on, so their sources shut down
			// together rather than one after another.
			foreach(Channel channel in Channels)
			{
				channel.Stop();
			}
			foreach(Channel channel in Channels)
			{
				channel.WaitTillStopped();
				channel.CleanUp();
			}
			bStarted = false;
			if(OnChannelContainerStopped != null)
			{
				OnChannelContainerStopped();
			}
		}
		/// <summary>
		/// Writes the version 1.0, the name count, then each name, the same order Deserialize reads
		/// them back in.
		/// </summary>
		public void Serialize(Stream stream, IFormatter formatter)
		{
			double version = 1.0;
			formatter.Serialize(stream, version);
			int count = listAcceptedNames.Count;
			formatter.Serialize(stream, count);
			foreach(string str in listAcceptedNames)
			{
				formatter.Serialize(stream, str);
			}
		}
		public void Deserialize(Stream stream, IFormatter formatter)
		{
			double version = (double)formatter.Deserialize(stream);
			int count = (int)formatter.Deserialize(stream);
			// Replaces any names already held.
			listAcceptedNames.Clear();
			for(int i = 0; i < count; i++)
			{
				string str = (string)formatter.Deserialize(stream);
				listAcceptedNames.Add(str);
			}
		}

		public void StopAllNotAccepted()
		{
			// Once the search has completed, later acceptances change nothing until Start resets
			// bSearchComplete.
			if(bEnteredStopAllNotAccepted || bSearchComplete) return;
			bEnteredStopAllNotAccepted = true;
			int iAcceptedCnt = 0;
			foreach(Channel channel in Channels)
			{
				if(channel.Accepted)
				{
					iAcceptedCnt++;
				}
			}

			// With NumberOfDevicesToSearchFor at 2, the first acceptance counts 1 and only
			// returns; the second counts 2 and stops the rest.
			if(iAcceptedCnt >= this.NumberOfDevicesToSearchFor)
			{
				timerFilter.Enabled = false;
				if(OnDeviceSearchCompleting != null)
				{
					OnDeviceSearchCompleting();
				}
				System.Collections.ArrayList channelsStopped = new ArrayList();
				foreach(Channel channel in Channels)
				{
					if(!channel.Accepted && !channel.Stopped)
					{
						channelsStopped.Add(channel);
						channel.Stop();
					}
				}
				// When false, waits for each stopped channel in turn before the names are
				// recorded.
				if(!CloseUnusedChannelsParallel_)
				{
					foreach(Channel channel in channelsStopped)
					{
						channel.WaitTillStopped();
					}
				}
				// Appends the source name of every accepted channel without clearing the list
				// first.
				if(this.listAcceptedNames.Count != this.NumberOfDevicesToSearchFor)
				{
					foreach(Channel channel in Channels)
					{
						if(channel.Accepted)
						{
							listAcceptedNames.Add(channel.Source.Name);
						}
					}
				}
				if(this.OnDeviceSearchComplete != null)
				{
					OnDeviceSearchComplete();
				}
				bSearchComplete = true;
			}

			bEnteredStopAllNotAccepted = false;
		}

		private void Channels_ItemInserted(Channel channel)
		{
			// Setting Accepted to true on any added channel now runs StopAllNotAccepted.
			channel.OnChannelAccepted += new MELTAZA.PETS.OBDeviceRemoting.Del_OnChannelAccepted(Channel_OnChannelAccepted);
			if(OnInitChannel != null)
			{
				OnInitChannel(this, channel);
			}
		}
		private void Channel_OnChannelAccepted(Channel channel)
		{
			StopAllNotAccepted();
		}

		private void devices_ItemInserted(VirtualDevice device)
		{
		}

		private void timerFilter_Tick(object sender, System.EventArgs e)
		{
			// The timer acts once per tick; StartFilterIndex enables it again for the next stage.
			timerFilter.Enabled = false;
			startNextFilterEntry();
		}

		private void startNextFilterEntry()
		{
			// After the last filter stage nothing further starts.
			if(CurrentFilterIndex_ + 1 < Filter_.Count)
			{
				CurrentFilterIndex_++;
				StartFilterIndex(CurrentFilterIndex_);
			}
		}
		
		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timerFilter = new System.Windows.Forms.Timer(this.components);
			this.timerFilter.Tick += new System.EventHandler(this.timerFilter_Tick);
		}
		#endregion
	}

	public class ChannelContainerToolBoxItem
	{
		public ChannelContainerToolBoxItem()
		{
		}
	}
}

internal class ResourceFinder
{
	public ResourceFinder()
	{
	}
}
