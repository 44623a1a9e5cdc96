<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_teacher_SOLLAZO_Attendance_SOLLAZO_Attendance_dataview" %>
