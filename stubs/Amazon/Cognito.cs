// Stand-in for the AWS Mobile SDK for Unity (Cognito identity and Cognito Sync): the identity and the datasets live in files under Application.persistentDataPath; nothing is sent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace Amazon
{
	public class RegionEndpoint
	{
		public static readonly RegionEndpoint USEast1 = new RegionEndpoint("us-east-1");
		public string SystemName { get; private set; }

		private RegionEndpoint(string systemName)
		{
			SystemName = systemName;
		}
	}
}

namespace Amazon.Runtime
{
	public abstract class AWSCredentials
	{
	}
}

namespace Amazon.CognitoIdentity
{
	public class CognitoAWSCredentials : Amazon.Runtime.AWSCredentials
	{
		private readonly RegionEndpoint m_Region;
		private readonly Dictionary<string, string> m_Logins = new Dictionary<string, string>();

		/// <summary>
		/// The identity pool id is ignored in this stub; in the AWS SDK it decides which Cognito
		/// identity pool supplies the identity.
		/// </summary>
		public CognitoAWSCredentials(string identityPoolId, RegionEndpoint region)
		{
			m_Region = region;
		}

		private static string IdPath { get { return Path.Combine(Application.persistentDataPath, "cognito_identity.txt"); } }

		// The local identity: made on first use, kept for the next start.
		public string GetCachedIdentityId()
		{
			if (!File.Exists(IdPath)) File.WriteAllText(IdPath, m_Region.SystemName + ":" + Guid.NewGuid());
			return File.ReadAllText(IdPath);
		}

		public string[] CurrentLoginProviders { get { return new List<string>(m_Logins.Keys).ToArray(); } }

		public void AddLogin(string providerName, string token)
		{
			m_Logins[providerName] = token;
		}

		public void Clear()
		{
			m_Logins.Clear();
			File.Delete(IdPath);
		}
	}
}

namespace Amazon.CognitoSync
{
	public class AmazonCognitoSyncConfig
	{
		public RegionEndpoint RegionEndpoint { get; set; }
	}
}

namespace Amazon.CognitoSync.SyncManager
{
	using Amazon.CognitoIdentity;

	public class Record
	{
		public string Key { get; private set; }
		public string Value { get; private set; }
	}

	public class SyncConflict
	{
		private readonly Record m_RemoteRecord;

		public Record ResolveWithRemoteRecord()
		{
			return m_RemoteRecord;
		}
	}

	public class DatasetMetadata
	{
	}

	public class SyncSuccessEvent : EventArgs
	{
	}

	public class SyncFailureEvent : EventArgs
	{
	}

	public class CognitoSyncManager
	{
		private readonly CognitoAWSCredentials m_Credentials;

		/// <summary>
		/// The config is ignored here; in the AWS SDK it sets the region the sync client talks to.
		/// </summary>
		public CognitoSyncManager(CognitoAWSCredentials cognitoCredentials, AmazonCognitoSyncConfig config)
		{
			m_Credentials = cognitoCredentials;
		}

		public Dataset OpenOrCreateDataset(string datasetName)
		{
			return new Dataset(datasetName);
		}

		public void WipeData(bool wipeCredentialsAndID)
		{
			foreach (string file in Directory.GetFiles(Application.persistentDataPath, "dataset_*.txt")) File.Delete(file);
			if (wipeCredentialsAndID) m_Credentials.Clear();
		}
	}

	public class Dataset
	{
		public delegate bool SyncConflictDelegate(Dataset dataset, List<SyncConflict> conflicts);
		public delegate bool DatasetMergedDelegate(Dataset dataset, List<string> datasetNames);
		public delegate bool DatasetDeletedDelegate(Dataset dataset);

		public event EventHandler<SyncSuccessEvent> OnSyncSuccess;
		public event EventHandler<SyncFailureEvent> OnSyncFailure;
		// Raised only by a remote store, and there is none here.
		public SyncConflictDelegate OnSyncConflict;
		public DatasetMergedDelegate OnDatasetMerged;
		public DatasetDeletedDelegate OnDatasetDeleted;

		private readonly string m_Name;
		public DatasetMetadata Metadata { get; private set; }

		internal Dataset(string name)
		{
			m_Name = name;
			Metadata = new DatasetMetadata();
		}

		private string FilePath { get { return Path.Combine(Application.persistentDataPath, "dataset_" + m_Name + ".txt"); } }

		private Dictionary<string, string> Load()
		{
			return File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
		}

		private void Save(Dictionary<string, string> records)
		{
			File.WriteAllText(FilePath, JsonSerializer.Serialize(records));
		}

		public string Get(string key)
		{
			string value;
			Load().TryGetValue(key, out value);
			return value;
		}

		public void Put(string key, string value)
		{
			Dictionary<string, string> records = Load();
			records[key] = value;
			Save(records);
		}

		public void Remove(string key)
		{
			Dictionary<string, string> records = Load();
			records.Remove(key);
			Save(records);
		}

		public void Resolve(List<Record> remoteRecords)
		{
			Dictionary<string, string> records = Load();
			foreach (Record record in remoteRecords) records[record.Key] = record.Value;
			Save(records);
		}

		// No remote store: the local records are the synced ones.
		public void Synchronize()
		{
			Save(Load());
			OnSyncSuccess?.Invoke(this, new SyncSuccessEvent());
		}
	}
}
