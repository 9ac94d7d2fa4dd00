using UnityEngine;

/// <summary>
/// Пустышка для обновления объектов.
/// </summary>
public class EmptyUpdatable : IUpdatable {
	/// <summary>
	/// Уничтожен ли объект.
	/// </summary>
	bool killed = false;

	/// <summary>
	/// Время жизни объекта.
	/// </summary>
	protected float liveTime = 0;

	/// <summary>
	/// Обновление логики процессора.
	/// </summary>
	/// <param name="dt">Delta time.</param>
	public virtual void UpdateLogic(float dt) {
		// liveTime accumulates the dt passed in, not Time.deltaTime, so it stops when the caller
		// stops ticking.
		this.liveTime += dt;
	}

	/// <summary>
	/// Empty by default, so subclasses call base safely.
	/// </summary>
	public virtual void ForceUpdate(float dt) {
		
	}

	/// <summary>
	/// Обновление после основной логики и апдейта вьюшки.
	/// </summary>
	/// <param name="dt">Delta time.</param>
	public virtual void LateUpdateLogic(float dt) {
		
	}

	/// <summary>
	/// Уничтожение объекта.
	/// </summary>
	public void KillObject() {
		// Only sets a flag; OnDead is not called here, and once set the flag is never cleared.
		this.killed = true;
	}

	/// <summary>
	/// Определяет, является ли объект мёртвым.
	/// </summary>
	/// <returns><c>true</c> if this instance is dead; otherwise, <c>false</c>.</returns>
	public bool IsDead() {
		return this.killed;
	}

	/// <summary>
	/// Вызывается после смерти.
	/// </summary>
	public virtual void OnDead() {
		
	}

	/// <summary>
	/// Инициализация.
	/// </summary>
	public virtual void Init() {

	}
}
