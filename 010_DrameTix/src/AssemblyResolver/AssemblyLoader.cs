using System;
using System.Collections;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using DrameTix.PS;

namespace AssemblyResolver {
	/// <summary>
	/// Supplies assemblies the runtime failed to bind, first from those already loaded, then from
	/// resources embedded in this assembly. Only the resource loads are cached.
	/// </summary>
	internal class AssemblyLoader
	{
		private static Hashtable loadedAssemblies = new Hashtable();
		private static bool initialized = false;

		/// <summary>
		/// Returns the simple name part of an assembly display name.
		/// For example, given:
		/// 
		/// FIXGateway, Version=5.567.3686.16966, Culture=neutral, PublicKeyToken=null
		/// 
		/// This function returns FIXGateway.
		/// </summary>
		/// <param name="assemblyDisplayName">display name of an assembly</param>
		/// <returns>The simple name of the assembly.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetSimpleAssemblyName(string assemblyDisplayName)
		{
			
			// With no comma the whole trimmed name is returned; an empty name stays empty.
			string simpleName = assemblyDisplayName.Trim();
			int commaIndex = simpleName.IndexOf(",");
			if (commaIndex >= 0)
			{
				simpleName = simpleName.Substring(0, commaIndex);
			}
			return simpleName;
		}

		//We need to hook this so that assemblies are loaded as required.
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RegisterResolver()
		{
			// Later calls do nothing, so the handler is attached once.
			if (!initialized)
			{
				initialized = true;

				AppDomain currentAppDomain = AppDomain.CurrentDomain;
				currentAppDomain.AssemblyResolve += new ResolveEventHandler(AssemblyResolver);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Assembly AssemblyResolver(object sender, ResolveEventArgs args)
		{
			// This handler is called only when the common language runtime tries to bind to the assembly and fails.

			Assembly result;
			// Serialises concurrent resolves so the cache lookup and Add see the same state. The
			// returns inside still release the lock.
			lock(loadedAssemblies)
			{
				//Retrieve the trimmed name from the passed name
				String assemblyName = args.Name.Trim();

				//see if we have this one.
				result = (Assembly) loadedAssemblies[assemblyName];
				
				//if the result was null, try getting the simple name and look again.
				if (result == null)
				{
					try
					{
						String simpleAssemblyName = GetSimpleAssemblyName(assemblyName);

						// Matches by simple name only, ignoring case, version and key, and takes
						// the first hit. Such hits are not cached.
						Assembly[] loadedAsmNames = AppDomain.CurrentDomain.GetAssemblies();
						foreach (Assembly loadedAsmName in loadedAsmNames)
						{
							if (loadedAsmName.GetName().Name.ToUpper() == simpleAssemblyName.ToUpper())
							{
								result = loadedAsmName;
								return result;
							}
						}
					}
					catch {}
				}

				if (result == null)
				{
					try
					{
						// Sets a process-wide static, so every RSACryptoServiceProvider created
						// afterwards uses the machine key store.
						System.Security.Cryptography.RSACryptoServiceProvider.UseMachineKeyStore = true;

						//Find the name of the assembly
						String simpleAssemblyName = GetSimpleAssemblyName(assemblyName);

						//Generate the name we shall create a resource name for.
						Byte[] assemblySimpleNameBuffer = System.Text.Encoding.Unicode.GetBytes(simpleAssemblyName);
						// The hash covers the UTF-16 bytes of the exact-case simple name. The
						// embedding step must name resources the same way, and a request differing
						// only in case finds nothing.
						String resourceName = "resources." + Convert.ToBase64String(ResourceLookup.Messages.ComputeHash(assemblySimpleNameBuffer));
						Stream assemblyData = typeof(AssemblyLoader).Assembly.GetManifestResourceStream(resourceName);

						if (assemblyData != null)
						{
							try 
							{
								//Extract the embedded resource.

								BinaryReader assemblyStream = new BinaryReader(assemblyData);
								assemblyStream.BaseStream.Position = 0;
								Byte[] assemblyBuffer = new Byte[assemblyData.Length];
								assemblyStream.Read(assemblyBuffer, 0, assemblyBuffer.Length);
								assemblyStream.Close();

								bool writeFile = false;
								try
								{
									result = Assembly.Load(assemblyBuffer);
								}
								catch (FileLoadException) 
								{
									writeFile = true;
								}
								catch (BadImageFormatException)
								{
									writeFile = true;
								}
							

								//not able to be loaded from a memory buffer, so save to a temp file and load it from there.
								if (writeFile == true)
								{
									String tempPath = Path.Combine(Path.GetTempPath(), resourceName);
									String tempFullName = Path.Combine(tempPath, simpleAssemblyName + ".dll");
									// An existing file is reused without comparing its contents.
									if (!File.Exists(tempFullName))
									{
										Directory.CreateDirectory(Path.GetDirectoryName(tempFullName));
										FileStream assemblyFile = new FileStream(tempFullName, System.IO.FileMode.Create, FileAccess.Write);
										assemblyFile.Write(assemblyBuffer, 0, assemblyBuffer.Length);
										assemblyFile.Close();
									}

									result = Assembly.LoadFile(tempFullName);
									// The key cannot already be present, since it was checked
									// absent under the same lock.
									AssemblyLoader.loadedAssemblies.Add(assemblyName, result);
								}
								else
								{
									AssemblyLoader.loadedAssemblies.Add(assemblyName, result);
								}
								return result;
							}
							catch { result = null; }
						}
					}
					catch {}
				}
			}
			// Returning null tells the runtime the bind failed, and the original load then throws.
			return result;
		}
	}
}
