/*
 * Loads every row of a CSV into a map keyed by each schema's GetKey, using the subclass's file
 * name and factory, and exposes lookup and enumeration over that map.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;


/// <summary>
/// スキーマコンテナのベースとなるクラス
/// </summary>
public abstract class SchemaContainerBase<TSchema> : IEnumerable<KeyValuePair<int, TSchema>> where TSchema : SchemaBase
{
	protected abstract string CsvFileName { get; }
	protected abstract TSchema CreateSchema (Dictionary<string, string> dataRow);

	private readonly Dictionary<int, TSchema> map = new Dictionary<int, TSchema>();
	
	public SchemaContainerBase()
	{
		// The abstract members run from the base constructor, before any subclass constructor
		// body; a duplicate key makes Add throw.
		foreach (var schema in Load()) {
			map.Add(schema.GetKey (), schema);
		}
	}
	
	IEnumerator IEnumerable.GetEnumerator()
	{
		return this.GetEnumerator ();
	}
	
	public IEnumerable<TSchema> Schemas{ get { return map.Values; } }

	public TSchema GetSchema(int key)
	{
		return map [key];
	}
	
	public bool ContainsKey(int key)
	{
		return map.ContainsKey (key);
	}
	
	private TSchema[] Load()
	{
		var dataRows = new CsvLoader (CsvFileName).GetAllData ();
		return dataRows
			.Select(
			    // Factoryでスキーマ生成
				x => {
					try {
						return CreateSchema(x);
					}
					catch(Exception) {
						 // Any parse or lookup failure in a row is replaced by this exception
						 // naming the schema type.
						 throw new InvalidProgramException ("Load Schama failed : " + typeof(TSchema).Name);
					}
				}
			).ToArray();
	}
	
	public IEnumerator<KeyValuePair<int, TSchema>> GetEnumerator()
	{
		return map.GetEnumerator ();
	}
}
