using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.XtraBars;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Models;
using BravaZa.GeoCAD.Types;
using MouseEventArgs = System.Windows.Forms.MouseEventArgs;

namespace BravaZa.GeoCAD.Commands;

public abstract partial class AbstractCommand : ICommand
{
    /// <summary>
    /// Pointer to the native command; the canvases, the geometry list at offset 76 and Handle all
    /// depend on it.
    /// </summary>
    internal unsafe Command* nativeWrapper;

    /// <summary>Se o comando for descartado (por um padrão) <strong> Indisponiblizar </strong> , pode ser definido para true ou false.</summary>
    protected bool Disposed;
    /// <summary>
    /// Mouse event kinds recorded in CommandEvents.
    /// </summary>
    protected enum Event
    {
        MouseDown,
        MouseUp,
        MouseMove
    }
    protected class CommandEvent
    {
        public IVertex3D Vertex;
        public MouseButtons Button;
        public Event Event;
    }

    /// <summary>
    /// Negative values select special colours; zero means the layer colour.
    /// </summary>
    protected static readonly int LayerColor = 0;
    protected static readonly int SelectColor = -1;
    protected static readonly int BackgroundColor = -2;
    protected static readonly int InvertBackColor = -3;
    /// <summary>
    /// Canvas id 2 is reserved for geometry; the constructor uses 1 as the default canvas and 0 as
    /// the selected one.
    /// </summary>
    protected static readonly uint GeometryCanvas = 2u;
    /// <summary>Obtém ou define o último ângulo informado (absoluto)</summary>
    private new double _CurrentAngle;
    private new double _CurrentDistance;
    /// <summary>Obtém ou define o último helper de ângulo relativo, verdadeiro informado</summary>
    private new bool _AngleDistanceHelper;
    /// <summary>Obtém ou define o comando de vertice em processamento de entrada</summary>
    private new bool _IsVertexInput;
    private bool _RedoMode;
    private uint _Id;
    protected Geometries<IGeometry> GeometryList;
    protected string _Message;
    protected readonly List<CommandEvent> CommandEvents = null!;
    protected readonly ICommand _owner = null!;

    /// <summary>Obtém ou define o comando da instância</summary>
    /// <remarks>Define o comando da instância se ele Utiliza, instalado um layout de cursor adequado. Leia a documentação de CommandCursor para mais opções.</remarks>
    /// <value>Aceita um CommandCursor, qualquer outro valor será setado para CommandCursor.Standard</value>

    protected CommandCursor _commandCursor;

    protected uint _defaultCanvas;

    protected uint _selectedCanvas;

    /// <summary>Trigger para descarte ( Descarte )</summary>
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // An explicit dispose terminates and suppresses finalization; only the other path sets
        // Disposed before terminating.
        if (disposing)
        {
            Terminate();
            GC.SuppressFinalize(this);
        }
        else
        {
            Disposed = true;
            Terminate();
        }
    }

    /// <summary>Preenche um objeto existente com a lista de geometrias selecionadas.<seealso cref="NativeMenuItem"/></summary>
    /// <param name="list">Lista de geometrias selecionadas para o comando.</param>
    /// <param name="selectType">Tipo de operação da pré-seleção(Padrão ou deseleção).</param>
    public virtual void PreSelect(INativeList<IGeometry> list, SelectType selectType)
    {
        foreach (var geometry in list)
        {
            if (selectType == SelectType.Remove)
                Geometries.Remove(geometry);
            else if (!Geometries.Contains(geometry))
                Geometries.Add(geometry);
        }
    }

    public void CreateDefaultCanvas()
    {
        unsafe
        {
            // false requests a default canvas and true a selected canvas; the id returned by the
            // native side replaces the preset id.
            var canvas = global::Module1.gro(nativeWrapper, false);
            _defaultCanvas = canvas;
        }
    }

    public void CreateSelectedCanvas()
    {
        unsafe
        {
            var canvas = global::Module1.gro(nativeWrapper, true);
            _selectedCanvas = canvas;
        }
    }

    public uint CreateCanvas([MarshalAs(UnmanagedType.U1)] bool selected)
    {
        unsafe
        {
            // The caller owns the returned canvas id and should release it with DeleteCanvas.
            var canvas = global::Module1.gro(nativeWrapper, selected);
            return canvas;
        }
    }

    public void DeleteCanvas(uint canvas)
    {
        unsafe
        {
            global::Module1.gvc(nativeWrapper, canvas);
        }
    }

    public virtual void ClearCanvas(uint canvas)
    {
        unsafe
        {
            global::Module1.gvb(nativeWrapper, canvas);
        }
    }

    #region PROTECTED METHODS
    public IRendererContext BeginContext(uint canvas)
    {
        // The context wraps the active renderer and should be disposed to end drawing, as OnDraw
        // does.
        return Project.ActiveRenderer.BeginContext(canvas);
    }
    #endregion


    #region PROTECTED READONLY FIELDS
    /// <summary>Projeto da instância atual do comando.</summary>
    /// <remarks>Este campo é somente leitura ReadOnly e está disponível para todos os heranças do Comando autoclasse</remarks>
    protected readonly IProject _Project;

    /// <summary>Controle do comando que é o dono dono desse comando.</summary>
    /// <remarks>Este campo é somente leitura ReadOnly e está disponível para todos os heranças do Comando autoclasse</remarks>
    protected readonly BarButtonItem _commandButton;
    #endregion
    #region PROTECTED METHODS
    /// <summary>
    /// Matches on X and Y; Z is compared only when both points are 3D, so a 2D point equals any 3D
    /// point with the same X and Y.
    /// </summary>
    protected static bool IsSameInputPosition(IVertex2D first, IVertex2D last)
    {
        if (first.X == last.X && first.Y == last.Y)
        {
            return (first is IVertex3D position && last is IVertex3D position2) ? (position.Z == position2.Z) : true;
        }

        return false;
    }
    #endregion
    #region Constructors

    /// <summary>Constructor de um novo comando</summary>
    protected unsafe AbstractCommand(IProject project, BarButtonItem? button, Command* command, ICommand? owner)
    {
        // These fields are set before the null check so that a throwing constructor still leaves a
        // consistent state.
        Disposed = false;
        backCursor = null;

        if (project == null)
        {
            throw new ArgumentNullException(nameof(project));
        }

        AngleDistanceHelper = false;
        _owner = owner;
        _defaultCanvas = 1u;
        _selectedCanvas = 0U;
        _Project = project;
        _commandButton = button;
        nativeWrapper = command;
        global::Module1.CommandAttach(command, this);

        // The selected-geometry list is stored inside the native command at offset 76; OnDraw
        // reads the same address.
        GeometryList = new Geometries<IGeometry>(
            (Geometries*)((nint)nativeWrapper + 76),
            ObjectFactory.Default
        );
        // CommandFlag is abstract, so this calls the subclass override before the subclass
        // constructor has run; the override must not depend on subclass fields.
        if (CommandFlag.HasFlag(CommandFlags.AddToCommandList))
        {
            // Registration happens before CommandEvents is assigned, and Add may suspend the
            // command currently on top.
            _Project.CommandManager.Add((ICommand)this);
        }
        CommandEvents = new List<CommandEvent>();
        if (CommandFlag.HasFlag(CommandFlags.SetToLastCommand))
        {
            // Records the concrete type so the same command can be started again later.
            var type = GetType();
            _Project.LastCommand = type;
            _Project.LastCommandButton = button;
        }
    }

    protected unsafe AbstractCommand(IProject project, ICommand? owner)
        : this(project, null, global::Module1.CommandConstruct((uint)sizeof(Command)), owner)
    {
    }

    protected unsafe AbstractCommand(IProject project, BarButtonItem? button, ICommand? owner = null)
        : this(project, button, global::Module1.CommandConstruct((uint)sizeof(Command)), owner)
    {
    }
    #endregion

    #region __Readonly Boolean

    /// <summary>Recebe o a posição atual do mouse.</summary>
    protected IVertex3D MousePosition => Project.MousePosition;

    /// <summary>Identifica se a tecla <strong>Control</strong> está em pressionada</summary>
    protected bool IsCtrlDown => (Control.ModifierKeys & Keys.Control) != 0;

    /// <summary>Identifica se a tecla <strong>Shift</strong> está em pressionada</summary>
    protected bool IsShiftDown => (Control.ModifierKeys & Keys.Shift) != 0;

    /// <summary>Identifica se o comando está em modo de repetição/rediminução utilizando <strong>Undo/Redo</strong></summary>
    protected bool RedoMode
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get => _RedoMode;
        [param: MarshalAs(UnmanagedType.U1)]
        set => _RedoMode = value;
    }
    #endregion
    /// <summary>Obtém o flag padrão do comando do sistema</summary>
    /// <seealso cref="CommandFlags" />
    public abstract CommandFlags CommandFlag { get; }

    #region Public Properties

    /// <summary>Desenha geometrias selecionadas antes da execução do comando, por padrão.</summary>
    /// <remarks>Utilize este campo para desenhar somente a geometria de pré-visualização do comando. Esse método, somente pode ser usado para comando que não precisão de <strong>Méodo de Event</strong></remarks>
    /// <value>Por padrão o valor será <strong>Selected</strong>, onde pré-visualiza somente geometrias selecioandas antes da execução do comando, visto que alguns comandos produzem novas geometrias, e outros alteram as geometrias existentes, com esse opção desativada, as geometrias em scopo do comando terão de ser desenhadas manualmente.</value>

    public virtual GeometryDrawParameter DefaultDrawParameter
    {
        get
        {
            return GeometryDrawParameter.Selected;
        }
    }

    /// <summary>Ângulo em azimute calculado da entrada também chamado de ângulo absoluto</summary>
    /// <remarks>Obtém ou defini o ângulo atual da entrada seja absoluta ou angulo +- distância</remarks>
    /// <value> Angulo absoluto</value>
    public new virtual double CurrentAngle
    {
        get
        {
            return _CurrentAngle;
        }
        set
        {
            _CurrentAngle = value;
        }
    }

    public new virtual double CurrentDistance
    {
        get
        {
            return _CurrentDistance;
        }
        set
        {
            _CurrentDistance = value;
        }
    }

    /// <summary>Obtém ou define um valor booleano para determinar se as informações serão de ângulo/distancia de um vértice relativo</summary>
    /// <value><strong>true </strong>  caso exiata o ângulo +- distância</value>
    public new virtual bool AngleDistanceHelper
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            return _AngleDistanceHelper;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            _AngleDistanceHelper = value;
        }
    }

    /// <summary>Indica que o comando está em modo de edição de comando(Dynamic Input)</summary>
    /// <value><strong>true </strong>Quando está no modo de edição de valores e não no modo de geometria</value>
    public new virtual bool IsVertexInput
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            return _IsVertexInput;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            _IsVertexInput = value;
        }
    }

    #endregion



    #region Private Variables
    public virtual uint Id
    {
        get
        {
            return _Id;
        }
        set
        {
            _Id = value;
        }
    }

    public virtual ICommand Owner
    {
        get
        {
            return _owner;
        }
    }

    /// <summary>Obtém um novo ID válido para uma futura canvas</summary>
    /// <remarks>Esse ID não faz referencia a PROJECT.LayoutID, a tela a qual esse ID pertence é propriedade do comando atual</remarks>

    public uint DefaultCanvas
    {
        get
        {
            return _defaultCanvas;
        }
        protected set
        {
            _defaultCanvas = value;
        }
    }

    /// <summary>Obtém um novo ID válido para uma futura canvas</summary>
    /// <remarks>Esse ID não faz referencia a PROJECT.LayoutID, a tela a qual esse ID pertence é propriedade do comando atual</remarks>

    public virtual uint SelectedCanvas
    {
        get
        {
            return _selectedCanvas;
        }
        protected set
        {
            _selectedCanvas = value;
        }
    }
    #endregion

    #region Public Events

    /// <summary>Obtém ou define o comando da instância</summary>
    /// <remarks>Define o comando da instância se ele Utiliza, instalado um layout de cursor adequado. Leia a documentação de CommandCursor para mais opções.</remarks>
    /// <value>Aceita um CommandCursor, qualquer outro valor será setado para CommandCursor.Standard</value>

    public virtual CommandCursor Cursor
    {
        get
        {
            return _commandCursor;
        }
        set
        {
            // The project cursor is updated only when the value actually changes.
            if (_commandCursor != value)
            {
                _commandCursor = value;
                _Project.UpdateCursor(value);
            }
        }
    }

    /// <summary>Guarda o valor do cursor atual da renderização para devolver de agum estado alterado por processamento de objetos.</summary>
    protected Cursor? backCursor;

    /// <summary>Finaliza esse comando</summary>
    /// <remarks>Cancela o comando e estabelece os parâmetros predefinidos para um comando padrão.</remarks>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>Indica que a instância está sendo coletada</summary>
    private void Destructor()
    {
        Terminate();
        GC.SuppressFinalize(this);
    }

    #endregion

    #region Overridable Derivable Events

    public unsafe nint Handle
    {
        get
        {
            nint result = new IntPtr(nativeWrapper);
            return result;
        }
    }

    /// <summary>A chama para esse método ocorre todas as vezes em que o objeto for do tipo Objeto de Comando</summary>
    public ObjectType Type => ObjectType.Command;

    public virtual BarButtonItem CommandButton => _commandButton;

    /// <summary>Propriedade ReadOnly para acesso ao Projeto atualmente válido.</summary>
    public IProject Project => _Project;


    /// <summary>Coleta o texto que é utilizado para descrever a mensagem do Projeto.Janela.statusBar web</summary>
    public string Message
    {
        get
        {
            return _Message;
        }
        set
        {
            // The text is saved before being posted to the main form's status bar.
            IMainForm mainForm = HostApplication.MainForm;
            _Message = value;
            mainForm.PostMessage(value);
        }
    }

    /// <summary>Obtém um escopo de geometrias concentuado para comando ( deve ser respeitado se usar a coleção Geometries )</summary>
    public virtual ObjectQuery CommandScope
    {
        get
        {
            return ObjectQuery.All;
        }
    }

    public virtual void Execute()
    {
    }

    /// <summary>Querycintergi chamado para cantas geometrias deseja selecionar da janela de programação em execução</summary>
    /// <param name="geometry">Referência para iteração</param>
    /// <returns>verdadeiro para retornar true, falso para retornar false</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool QuerySelectGeometry(IGeometry geometry)
    {
        return true;
    }

    /// <summary>Evento chamando ao pressionar uma tecla</summary>
    /// <param name="e">Evento do formulário a qual o comando pertence, pode conter pressione de teclas para interações de controle, pushbutons, entre outros.</param>

    public virtual void KeyDown(KeyEventArgs e)
    {
        // Escape terminates only commands that set EscapeToDispose.
        if (e.KeyCode == Keys.Escape && CommandFlag.HasFlag(CommandFlags.EscapeToDispose))
        {
            Disposed = true;
            Terminate();
        }
    }

    private void Finalizer()
    {
        Disposed = true;
        Terminate();
    }

    /// <summary>Evento chamando ao liberar uma tecla</summary>
    /// <param name="e">Evento do formulário a qual o comando pertence, pode conter pressione de teclas para interações de controle, pushbutons, entre outros.</param>

    public virtual void KeyUp(KeyEventArgs e)
    {
    }

    /// <summary>Evento de pressionar um botão do mouse.</summary>
    /// <remarks>Altera a propriedade Event primária do comando para MouseDown</remarks>

    public virtual void MouseDown(MouseEventArgs e)
    {
    }

    /// <summary>Evento de movimentar o mouse sobre a janela do projeto.</summary>
    /// <remarks>Altera a propriedade Event primária do comando para MouseMove, nesse método acontece o redesenho principal da janela de projetos</remarks>
    public virtual void MouseMove(MouseEventArgs e)
    {
    }

    /// <summary>Evento de liberar o botão do mouse</summary>
    /// <remarks>Altera a propriedade Event primária do comando para MouseUp</remarks>
    public virtual void MouseUp(MouseEventArgs e)
    {
    }

    public virtual void Suspend()
    {
    }

    public virtual void Resume()
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool UndoAvaible()
    {
        return false;
    }

    public virtual void Undo()
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool RedoAvaible()
    {
        return false;
    }

    public virtual void Redo()
    {
    }

    #endregion Overridable Events

    #region Desenhamento redefinidos

    /// <summary>Template interator para acesso a geometrias selecionadas pelo comando.</summary>
    public INativeList<IGeometry> Geometries => GeometryList;

    public virtual void OnDraw()
    {
        unsafe
        {
            // A selected canvas of uint.MaxValue turns drawing off; drawing also needs the native
            // geometry list to report a nonzero count.
            if (_selectedCanvas != uint.MaxValue && global::Module1.gru((Geometries*)((nint)nativeWrapper + 76)) != 0)
            {
                IGDIRenderer activeRenderer = Project.ActiveRenderer;
                IRendererContext iRendererContext;
                var canvas = SelectedCanvas;
                using (iRendererContext = activeRenderer.BeginContext(canvas))
                {
                    OnDraw(iRendererContext);
                }
            }
        }
    }

    public virtual void OnDraw(IRendererContext ctx)
    {
        // Each redraw clears the canvas first, so only the current selection stays visible.
        ctx.ClearCanvas();
        ctx.Draw(Geometries, GeometryDrawParameter.Selected);
        // Passing false to End is the only option used in this file.
        ctx.End(false);
    }

    public virtual void OnBeforeDraw()
    {
    }

    public virtual void OnAfterDraw()
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool ExitQuery()
    {
        return true;
    }

    /// <summary>Ends the command once: ends the commands it owns, releases its button, frees the native command with
    /// its canvases and helper shapes, and removes it from the project, which resumes and redraws the command beneath.</summary>
    protected virtual unsafe void Terminate()
    {
        var command = nativeWrapper;
        if (command == null)
        {
            return;
        }
        foreach (var owned in new List<ICommand>(_Project.CommandManager).FindAll(c => c.Owner == this))
        {
            owned.Dispose();
        }
        if (_commandButton != null)
        {
            _commandButton.Down = false;
        }
        global::Module1.CommandDestruct(command);
        nativeWrapper = null;
        _Project.Remove(this);
    }

    /// <summary>Redraws the command on its default canvas: the owner, the command's geometries, its helper shapes.</summary>
    protected void InternalDraw([MarshalAs(UnmanagedType.U1)] bool update)
    {
        using (var ctx = BeginContext(DefaultCanvas))
        {
            ctx.ClearCanvas();
            ((AbstractCommand)Owner)?.OnDraw(ctx);
            if (Geometries.Count != 0)
            {
                ctx.Draw(Geometries, DefaultDrawParameter);
            }
            ctx.DrawArticle();
            ctx.End(update);
        }
    }

    #endregion
}
