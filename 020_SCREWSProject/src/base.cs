/*
 * Gathers one connection project (connection type, standard, loads, project area, fastener,
 * calculation type, rope effect flag and notes) and saves or restores it as JSON with
 * Newtonsoft.Json. Save serializes the whole object graph to the file on a single line. Load
 * parses the file into a temporary Base and then copies each nested part into this instance
 * through its copy constructor.
 */
using Newtonsoft.Json;
using System;
using System.IO;

namespace SCREWS.Project
{
  public class Base
  {
    public ConnectionType connectionType {get; set;}
    public string standard {get; set; }
    public Loads loads {get; set; }
    public ProjectArea projectArea {get; set; }
    public Fastener fastener {get; set; }
    public CalculationType calculationType {get; set; }
    public bool ropeEffect {get; set; }
    public ProjectNote projectNote {get; set; }

    public Base()
    {
      connectionType = ConnectionType.SINGLE;
      standard = "";
      loads = new Loads();
      projectArea = new ProjectArea();
      fastener = new Fastener();
      calculationType = CalculationType.VERIFICATION;
      ropeEffect = false;
      projectNote = new ProjectNote();
    }
    /// <summary>
    /// This is a deep copy: nested objects are rebuilt through their own copy constructors, so the
    /// copy and the source share no mutable instances.
    /// </summary>
    public Base(Base sourceBase)
    {
      connectionType = sourceBase.connectionType;
      standard = sourceBase.standard;
      loads = new Loads(sourceBase.loads);
      projectArea = new ProjectArea(sourceBase.projectArea);
      fastener = new Fastener(sourceBase.fastener);
      calculationType = sourceBase.calculationType;
      ropeEffect = sourceBase.ropeEffect;
      projectNote = new ProjectNote(sourceBase.projectNote);
    }
    /// <summary>
    /// Any existing file is overwritten. Exceptions from opening the file, serializing or writing
    /// are not caught here and reach the caller, so whenever the method returns, the result is
    /// true.
    /// </summary>
    public bool Save(string filename)
    {

      StreamWriter writefile = new StreamWriter(filename);
      string jsontext = JsonConvert.SerializeObject(this);
      writefile.WriteLine(jsontext);
      writefile.Close();

      return true;
    }
    public bool Load(string filename)
    {
      StreamReader readfile = null;
      try
      {
        readfile = new StreamReader(filename);
        // The file is parsed into a temporary object first. If parsing throws, or yields null for
        // an empty file, the exception is caught before any field of this instance has been
        // assigned.
        Base tmp_base = JsonConvert.DeserializeObject<Base>(readfile.ReadToEnd());

        this.connectionType = tmp_base.connectionType;
        this.standard = tmp_base.standard;
        this.loads = new Loads(tmp_base.loads);
        this.projectArea = new ProjectArea(tmp_base.projectArea);
        this.fastener = new Fastener(tmp_base.fastener);
        this.calculationType = tmp_base.calculationType;
        this.ropeEffect = tmp_base.ropeEffect;
        this.projectNote = new ProjectNote(tmp_base.projectNote);

        readfile.Close();

        return true;
      }
      catch (System.Exception ex)
      {
        Console.WriteLine(ex.Message);
        // On the success path Close releases the reader. When an exception skips that call, the
        // reader is disposed here if it was opened.
        if (readfile != null) readfile.Dispose();
        return false;
      }
    }
  }
}
